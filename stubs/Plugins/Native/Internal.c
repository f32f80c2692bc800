/* Stand-in for the iOS native side that Unity links into the player as "__Internal": the studio's
   Objective-C plugin behind BelviNia.TJIOS (Apple's store, the share sheet, the alert). Not iOS.
   Apple's store is billing: a purchase and a restore answer unpaid. Each call is printed, and the
   last one is kept for the host (_LastNativeCall). Built as libInternal.so by Plugins.csproj. */
#include <stdio.h>

static char last[1024];

#define CALL(...) do { snprintf(last, sizeof last, __VA_ARGS__); printf("iOS %s\n", last); fflush(stdout); } while (0)

const char *_LastNativeCall(void)
{
    return last;
}

typedef void (*PayResult)(const char *goodID, int flag);

static PayResult payResult;

void _InitApplePay(PayResult callBack)
{
    payResult = callBack;
}

void _ApplePay(const char *goodID)
{
    CALL("ApplePay %s: not paid", goodID);
    if (payResult) payResult(goodID, 0);
}

void _RestoreApplePay(void)
{
    CALL("ApplePay restore: nothing bought");
    if (payResult) payResult("", 0);
}

void _NativeShare(const char *context, const char *url)
{
    CALL("share sheet: %s %s", context, url);
}

void _ShowMessage(const char *message)
{
    CALL("alert: %s", message);
}
