// Stand-in for the native share sheet plugin (NativeShare), which needs a phone: it prints what
// is shared, then reports the share done.
using System;

public class NativeShare
{
    public enum ShareResult
    {
        Unknown,
        Shared,
        NotShared,
    }

    public delegate void ShareResultCallback(ShareResult result, string shareTarget);

    string m_Text = "";
    ShareResultCallback m_Callback;

    public NativeShare SetText(string text)
    {
        m_Text = text;
        return this;
    }

    public NativeShare SetCallback(ShareResultCallback callback)
    {
        m_Callback = callback;
        return this;
    }

    public void Share()
    {
        Console.WriteLine("Share: " + m_Text);
        if (m_Callback != null)
            m_Callback(ShareResult.Shared, null);
    }
}
