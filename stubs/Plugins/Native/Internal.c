/* Stand-in for the iOS native side that Unity links into the player as "__Internal": the studio's
   Objective-C plugin behind BelviNia.TJIOS (Apple's store, the share sheet, the alert). Not iOS.
   Apple's store is billing: a purchase and a restore answer unpaid. The share sheet and the alert
   print what they were given. Built as libInternal.so by Plugins.csproj. */
#include <stdio.h>

typedef void (*PayResult)(const char *goodID, int flag);

static PayResult payResult;

void _InitApplePay(PayResult callBack)
{
    payResult = callBack;
}

void _ApplePay(const char *goodID)
{
    printf("iOS ApplePay %s: not paid\n", goodID);
    fflush(stdout);
    if (payResult) payResult(goodID, 0);
}

void _RestoreApplePay(void)
{
    printf("iOS ApplePay restore: nothing bought\n");
    fflush(stdout);
    if (payResult) payResult("", 0);
}

void _NativeShare(const char *context, const char *url)
{
    printf("iOS share sheet: %s %s\n", context, url);
    fflush(stdout);
}

void _ShowMessage(const char *message)
{
    printf("iOS alert: %s\n", message);
    fflush(stdout);
}
