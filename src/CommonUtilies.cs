/*
 * Static helpers for network reachability, scene loading, joining and splitting strings with ';'
 * and ':', parsing Vector3 text, time stamp conversion and formatting, reading a text file from a
 * platform-dependent folder, device info and counting a string's display width. The methods do not
 * depend on each other. A split method undoes a join only when its separator and field order
 * match, as with AddStrWithColon and SplitStrWithColon. The static dtStart is shared by
 * NormalizeTimpstamp0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System;

public class CommonUtilies
{
    // application device info
    private static int DeviceUUIDTotalLength = 50;
    public static bool ChangeDeviceUUID = false;
    /// <summary>
    /// The Unix epoch shifted to local time, computed once when the class is first used.
    /// </summary>
    private static System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
    
    // network
    public static bool IsReachableLocalNetwork()
    {
        // Any state other than NotReachable counts, so both Wi-Fi and carrier data return true.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        else
            return true;
    }

    public static bool IsWIFINet()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            return true;
        else
            return false;
    }

    public static bool IsCarrierDataNetwork()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            return true;
        else
            return false;
    }
	
    // scene manager
    public static void LoadScene(string name)
    {
        // An empty name returns without loading anything, and a null name throws when Length is
        // read.
        if (name.Length < 1)
            return;
        // Single mode unloads the scenes already open, while LoadSceneAdditive keeps them.
        UnityEngine.SceneManagement.SceneManager.LoadScene(name, LoadSceneMode.Single);
    }
    public static void LoadSceneAdditive(string name)
    {
        if (name.Length < 1)
            return;
        UnityEngine.SceneManagement.SceneManager.LoadScene(name, LoadSceneMode.Additive);
    }

    /// <summary>
    /// 去掉Vector3字符串两边的括号
    /// </summary>
    /// <returns>the converted string</returns>
    /// <param name="vec">3D Vector</param>
    public static string Vector3ToStringNoBracket(Vector3 vec)
    {
        string _valueWithBrackets = vec.ToString();
        // The start index is one past the '(' at index 0, and the length LastIndexOf(")") - 1 then
        // stops just before the final ')'. For example, "(1.0, 2.0, 3.0)" has ')' at 14, so 13
        // characters from index 1 give "1.0, 2.0, 3.0".
        _valueWithBrackets = _valueWithBrackets.Substring(_valueWithBrackets.IndexOf("(") + 1, _valueWithBrackets.LastIndexOf(")") - 1);
        return _valueWithBrackets;
    }

    public static string AddStrWithColon(string str1, string str2)
    {
        return str1 + ";" + str2;
    }

    public static string AddStrThreeColon(string str1, string str2, string str3)
    {
        // The fields come out in the order str1, str3, str2, so ("a", "b", "c") gives "a:c;b".
        return str1 + ":" + str3 + ";" + str2;
    }


    public static string AddStrAndIntWithColon(string str1, string str2, int iValue)
    {
        return str1 + ";" + str2 + ";" + iValue.ToString();
    }

    public static string AddStrAndFloatWithColon(string str1, string str2, float Value)
    {
        return str1 + ";" + str2 + ";" + Value.ToString();
    }

    public static string AddStrAndFloatWithColon(string str1, string str2, int index,float Value)
    {
        // Gives "str1;str2:index;value", for example "a;b:2;1.5".
        return str1 + ";" + str2 + ":" + index + ";" + Value.ToString();
    }

    public static void SplitStrAndIntWithColon(string sourceStr, out string str1, out string str2)
    {
        // Splits at the last ';', so "a;b;5" gives "a;b" and "5". A string with no ';' makes
        // Substring throw ArgumentOutOfRangeException.
        int _firstColonIndex = sourceStr.LastIndexOf(";");
        str1 = sourceStr.Substring(0, _firstColonIndex);
        str2 = sourceStr.Substring(_firstColonIndex + 1);
    }

    public static void SplitStrWithColon(string sourceStr, out string str1, out string str2)
    {
        // Splits at the first ';', so "a;b;5" gives "a" and "b;5".
        int _firstColonIndex = sourceStr.IndexOf(";");
        str1 = sourceStr.Substring(0, _firstColonIndex);
        str2 = sourceStr.Substring(_firstColonIndex + 1);
    }

    public static void SplitStrWithSemicolon(string sourceStr, out string str1, out string str2)
    {
        // Splits at the first ':', the same as SplitStrThirdColon.
        int _firstColonIndex = sourceStr.IndexOf(":");
        str1 = sourceStr.Substring(0, _firstColonIndex);
        str2 = sourceStr.Substring(_firstColonIndex + 1);
    }
    public static void SplitStrThirdColon(string sourceStr, out string str1, out string str2)
    {
        int _firstColonIndex = sourceStr.IndexOf(":");
        str1 = sourceStr.Substring(0, _firstColonIndex);
        str2 = sourceStr.Substring(_firstColonIndex + 1);
    }

    public static void SplitStrThreeColon(string sourceStr, out string str1, out string str2, out string str3)
    {
        // "a:b:c:d" gives "a", "b:c" and "d". With only one ':', both indexes match, so str2 is
        // empty and str3 is the rest.
        int _firstColonIndex = sourceStr.IndexOf(":");
        int _secondColonIndex = sourceStr.LastIndexOf(":");

        str1 = sourceStr.Substring(0, _firstColonIndex);
        str2 = sourceStr.Substring(_firstColonIndex + 1, _secondColonIndex - _firstColonIndex - 1);
        str3 = sourceStr.Substring(_secondColonIndex + 1);
    }

    public static void GetVector3FromStr(string sourceStr,out Vector3 vec)
    {
        // Expects "x,y,z" with no brackets, such as the output of Vector3ToStringNoBracket.
        // float.Parse accepts the space after each comma. Y is the text between the first and
        // second commas.
        int _firstColonIndex = sourceStr.IndexOf(",");
        int _lastColonIndex = sourceStr.LastIndexOf(",");

        string _valueX = sourceStr.Substring(0, _firstColonIndex);
        string _temValue = sourceStr.Substring(sourceStr.IndexOf(",") + 1);
        string _valueY = _temValue.Substring(0, _temValue.IndexOf(","));
        string _valueZ = sourceStr.Substring(_lastColonIndex + 1);

        vec.x = float.Parse(_valueX);
        vec.y = float.Parse(_valueY);
        vec.z = float.Parse(_valueZ);
    }

    public static int FN_GetIdByName(string name)
    {
        int _num = 0;
        // "Car_1001" gives 1001, and "a_12_b" gives 12, because only the second segment is read. A
        // name without '_' gives 0, and a non-numeric second segment makes int.Parse throw
        // FormatException.
        string[] _valuearr = name.Split('_');

        if (_valuearr.Length > 1)
        {
            _num = int.Parse(_valuearr[1]);
        }
        return _num;
    }

    public static string GetAnimationNameBySyncAnimation(CommonDefine.SyncAnimation index)
    {
        string Animationname = string.Empty;
        // Error, Total and any other value fall to default and return an empty string.
        switch (index)
        {
            case CommonDefine.SyncAnimation.Idle:
                Animationname = CommonDefine.CharactorAnimationName.Idle;
                break;
            case CommonDefine.SyncAnimation.Run:
                Animationname = CommonDefine.CharactorAnimationName.Run;
                break;
            case CommonDefine.SyncAnimation.Death:
                Animationname = CommonDefine.CharactorAnimationName.Death;
                break;
            default:
                break;
        }
        return Animationname;
    }

    public static bool IsAtCircle(Vector2 pos , Vector2 circleCenterPos, float radius)
    {
        // This is Euclidean distance, and the boundary counts as inside: a point exactly radius
        // away returns true.
        float _distance = Mathf.Sqrt(Mathf.Pow(pos.x - circleCenterPos.x, 2) + Mathf.Pow(pos.y - circleCenterPos.y, 2)); 
 
        if (_distance <= radius)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得StreamingAssets路径 
    /// </summary>
    /// <returns></returns>
    public static string GetStreamingAssetsPath()
    {
        // Only the Windows editor and player read from streamingAssetsPath. Every other platform
        // reads from persistentDataPath, so files must already be there.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            return Application.streamingAssetsPath + "/";
        return Application.persistentDataPath + "/";
    }
    /// <summary>
    /// 从本地零散text文件中获取
    /// </summary>
    /// <param name="filepath">filepath</param>
    /// <returns></returns>
    public static string LoadJsonFromFile(string filepath)
    {
        string _jsonContent = string.Empty;

        string _fileload = GetStreamingAssetsPath() + filepath;
        // A missing file returns an empty string, just as an empty file does.
        if (!File.Exists(_fileload))
        {
            return _jsonContent;
        }

        StreamReader _streamReader = new StreamReader(_fileload);
        if (_streamReader == null)
        {
            return _jsonContent;
        }

        _jsonContent = _streamReader.ReadToEnd();
        _streamReader.Close();
        return _jsonContent;
    }
    public static string GetDevivesUUID()
    {
        string _uuid = SystemInfo.deviceUniqueIdentifier;
        int _length = _uuid.Length;
        // Ids longer than 50 characters keep only their last 50.
        if (_length > DeviceUUIDTotalLength)
        {
            _uuid = _uuid.Substring(_length - DeviceUUIDTotalLength);
        }
        return _uuid;
    }
    public static string GetDeviceName()
    {
        return SystemInfo.deviceName;
    }
    public static string GetOperationSystem()
    {
        return SystemInfo.operatingSystem;
    }
    public static string GetDeviceType()
    {
        // Returns the same constant on every platform.
        return "android";
    }
    public static long GetTimeStamp(bool bflag = true)
    {
        // Measures time since the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest whole
        // value, ties to even, rather than truncating.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long _result;
        if (bflag)
        {
            _result = Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            _result = Convert.ToInt64(ts.TotalMilliseconds);
        }
        return _result;     
    }
    public static string NormalizeTimpstamp0(long timpStamp)
    {
        // Seconds times 10^7 gives ticks of 100 ns. For example, 86400 becomes one day, which is
        // added to the local epoch to give the local date, such as "1970-01-02" at UTC.
        long _longTemp = timpStamp * 10000000;
        System.TimeSpan toNow = new System.TimeSpan(_longTemp);
        return dtStart.Add(toNow).ToString("yyyy-MM-dd");
    }
    public static DateTime ConvertIntDateTime(double d)
    {
        DateTime time = DateTime.MinValue;
        // The seconds d are added to the epoch in local time. Debug.Log writes this start time on
        // every call.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 00, 00));
        Debug.Log(startTime);
        time = startTime.AddSeconds(d);
        return time;
    }

    public static string getTime(string _time,int Type)
    {
        DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending "0000" multiplies by 10^4, so _time is read as milliseconds and turned into
        // ticks. For example, "1000" becomes 10,000,000 ticks, which is one second.
        long ct = long.Parse(_time + "0000");
        TimeSpan toNow = new TimeSpan(ct);
        DateTime TIME = dt_1970.Add(toNow);

        //  -------   取出日期
        string _days = TIME.ToShortDateString();

        //  ------  取出时间，----带AM  PM
        string _time1 = TIME.ToLongTimeString();
        //  ------  时间切割   带AM  PM
        string[] Day_tate = _days.Split('/');
        // The splits assume the current culture formats the short date as month/day/year with '/'
        // and the long time as h:mm:ss followed by AM or PM.
        string[] Day_tate1 = _time1.Split(':');
        string[] Day_tate2 = _time1.Split(' ');

        // This takes the second-to-last character, the "P" of "PM". A PM hour gets 12 added, so 1
        // becomes 13 and 12 (noon) stays 12; 12 AM (midnight) becomes 0.
        string AM = _time1.Substring(_time1.Length - 2, 1);
        if (AM == "P")      //      判断下午
        {
            int tm = int.Parse(Day_tate1[0]) % 12;
            tm += 12;
            Day_tate1[0] = tm.ToString();
        }
        else if (AM == "A" && Day_tate1[0] == "12")
        {
            Day_tate1[0] = "0";
        }

        switch (Type)
        {
            // Type 0 gives " M-d  H:mm" with a leading space and two spaces before the hour, for
            // example " 3-5  14:07". Type 1 gives "yyyy-M-d". Any other Type returns null.
            case 0:
                string Time = " " + Day_tate[0] + "-" + Day_tate[1] + "  " + Day_tate1[0] + ":" + Day_tate1[1];
                return Time;

            case 1:
                Time = Day_tate[2] + "-" +Day_tate[0] + "-" + Day_tate[1];
                return Time;
            default:
                break;
        }
        return null;
    }

    //获取当前日期
    public static int FN_GetConvertDateTimeInt(System.DateTime time)
    {
        double intResult = 0;
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Counts seconds from the local-time epoch, and the int cast drops the fraction.
        intResult = (time - startTime).TotalSeconds;
        return (int)intResult;
    }

    public static bool FN_GetConvertDateTimedifferent(int timestamp)
    {
        double intResult = 0;
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        intResult = (System.DateTime.Now - startTime).TotalSeconds;
        // Returns true when the current local seconds since the epoch are at or past timestamp,
        // including the same second.
        return ((int)intResult - timestamp) >= 0 ? true : false;
    }

    public static int FN_GetStringCharNumber(string msg)
    {
        char[] _chars = msg.ToCharArray();
        int _num = 0;
        for (int i = 0; i < _chars.Length; i++)
        {
            // Characters from 0 to 127 count 1 and all others count 2, so "ab中" gives 4. Each half
            // of a surrogate pair counts 2.
            int _ascInt =System.Convert.ToInt32(_chars[i]);
            if (_ascInt >= 0 && _ascInt <= 127)
            {
                _num++;
            }
            else
            {
                _num += 2;
            }
        }
        return _num;
    }
}
