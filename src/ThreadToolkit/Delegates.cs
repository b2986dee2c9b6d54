/*
 * Declares callback signatures for reporting text messages, optionally tagged with a thread
 * number, and the message kinds they carry.
 */
namespace ThreadToolkit
{
    public delegate void AddText2Delegate(string msg, MsgType type);
    public delegate void AddTextDelegate(string msg, MsgType type, int threadNum);

    public enum MsgType
    {
        SetTotal,
        msg,
        error,
        startone,
        finishOne,
        finish
    }

    public delegate void ThreadHandle();
    public delegate void SystemDelegate();
}
