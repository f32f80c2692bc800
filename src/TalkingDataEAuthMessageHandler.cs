/*
 * Serializable data holders for a TalkingData EAuth outcome: success carries type, request id,
 * phone number and number segments, and failure carries type, error code and message.
 */
using System;

[Serializable]
public class TalkingDataEAuthPhoneNumSeg
{
    public string begin;
    public string end;
}
[Serializable]
public class TalkingDataEAuthSuccessArgs {
    public TalkingDataEAuthType type;
    public string requestId;
    public string phoneNumber;
    public TalkingDataEAuthPhoneNumSeg[] phoneNumSeg;
}

[Serializable]
public class TalkingDataEAuthFailedArgs {
    public TalkingDataEAuthType type;
    public int errorCode;
    public string errorMessage;
}
