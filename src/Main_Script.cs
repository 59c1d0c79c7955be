/*
 * Sets up a mobile SDK's real-name, anti-addiction and init callbacks, and starts the game once
 * init succeeds. SDKInit registers the global callbacks before calling Init, and only Init's
 * success callback hands control to GameManager.StartGame. The coroutines fetch a web page, read
 * its DATE response header and convert it with FormattingGMT; one of them passes a zero-padded
 * date string on to a second request. QuitGame and the anti-addiction callback close the app with
 * Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System;

public class Main_Script : MonoBehaviour
{

    //SDK演示使用
    public Text text;

    //初始化失败时错误
    public Text tex1t;

    //退出游戏
    public GameObject QuitGameUI;

    //版署系统
    public GameObject WeiChengNian;

    //sdk初始化
    public void SDKInit()
    {
        //初始化日志输出
        FenvaDex.Union.Log.D("CurrentSdkVersion : 2.3.0.0");

        //设置实名失败回调
        FenvaDex.Union.LGAbsRealName.GlobalRealNameFailCallback = (error, errMsg) =>
        {
			// For either of these two error codes, the SDK's static Init is invoked again by
			// reflection. Every failure, including these, is logged and shown.
			if (error == -202)
			{
				FenvaDex.Union.ReflectionHelper.InvokeStaticMethod("FenvaDex.Union.LGSDKDevKit", "Init", System.Reflection.BindingFlags.Public, null);
			}
			if (error == 40003)
			{
				FenvaDex.Union.ReflectionHelper.InvokeStaticMethod("FenvaDex.Union.LGSDKDevKit", "Init", System.Reflection.BindingFlags.Public, null);
			}
			string logString	= "RealNameVerified OnFail:" + error + ",errMsg:" + errMsg;
            Debug.Log(logString);
            // Failure text goes to tex1t, while the other callbacks write to text.
            tex1t.text = logString;
        };

        //设置实名成功回调
        FenvaDex.Union.LGAbsRealName.GlobalRealNameSuccessCallback = (isAdult) =>
        {
            string logString	= "RealNameVerified onSuc isAdult:" + isAdult;
            text.text = logString;
        };

        //验证设备是否已实名验证过
        FenvaDex.Union.LGSDKDevKit.RealNameService.CheckDeviceRealName(
			(isAdult, isRealNameVerified) =>
			{
				string logString = "get device Verified onSuc isRealNameVerified:" +	isRealNameVerified.ToString() + "---isAdult:" + isAdult.ToString();
				text.text = logString;
		},
		(error, errMsg) =>
			{
				string logString = "get device Verified info OnFail:" + error + ",errMsg:" + errMsg;
				text.text = logString;
			}
			);
        //设置防沉迷回调
        FenvaDex.Union.LGAbsRealName.GlobalAntiAddictionCallback = (FenvaDex.Union.LGAntiAddictionResult result) =>
        {
            //需求游戏自己暂停 引擎倍速--建议通用版在后台接比较安全
            Time.timeScale = 0;
            //这里会走到的有三种情况：
			//1. 初始化时防沉迷引擎自动弹窗拦截; 
			//2. LGSDKDevKit.RealNameService.TriggerAntiAddiction(...)主动弹窗拦截;（游戏内在某些场景，可以主动进行防沉迷验证）
			//3. 初始化时防沉迷引擎无需弹窗拦截，抖音版取消弹窗;
            //这里可以进行所需的行为，如退出他的游戏
            string logString = string.Format("TriggerAntiAddiction 是否已经自动弹窗：{0}", result.AutoPopup)
            	+ string.Format("-- CanPlayTime : {0}", result.CanPlayTime);
            FenvaDex.Union.Log.D(logString);
			// Both branches end in Application.Quit, so the app closes whether or not the SDK
			// already showed its popup. timeScale was set to 0 just before, which halts
			// time-scaled gameplay.
			if(result.AutoPopup == true)
			{
				Application.Quit();
				return;
			}
			Application.Quit();
		};

		//初始化
		FenvaDex.Union.LGSDKCore.Init(lgInitSuccessInfo =>
        {
            FenvaDex.Union.Log.D("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " + lgInitSuccessInfo.InstallID + "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
            text.text = "InitSuccess";
            // Only this success path starts the game; ResetSDK's success handler does not call
            // StartGame.
            GameManager.manager.StartGame();
        },
        (errorCode, errorMessage) =>
        {
            // An error code of -1 shows the quit dialog; every failure is logged.
            if (errorCode == -1)
            {
                QuitGameUI.SetActive(true);
            }
			FenvaDex.Union.Log.D(string.Format("Init Fail errCode = {0}, errMessage = {1}", errorCode, errorMessage));
		}
        );
    }

    //重置sdk初始化
    public void ResetSDK()
    {
        // Runs Init again with handlers that only log and show the result. It registers no
        // callbacks and does not start the game.
        FenvaDex.Union.LGSDKCore.Init(lgInitSuccessInfo =>
        {
            FenvaDex.Union.Log.D("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " + lgInitSuccessInfo.InstallID + "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
            text.text = "InitSuccess";
        },
        (errorCode, errorMessage) =>
        {
            string logString = string.Format("Init Fail errCode = {0}, errMessage = {1}", errorCode, errorMessage);
            FenvaDex.Union.Log.D(logString);
            text.text = logString;
        }
        );
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    //在初始化之前就检测完成
    IEnumerator DetectionGame()
    {
        // Polls every 0.01 s and stops in two cases: no LevelStart-tagged object exists, or both
        // LevelStart and LevelEnd objects are found. It then shows WeiChengNian. While LevelStart
        // exists without LevelEnd, it keeps polling.
        bool start = true;
        while (start)
        {
            yield return new WaitForSeconds(0.01f);

            GameObject levelStart = GameObject.FindGameObjectWithTag("LevelStart");
            GameObject levelEnd = GameObject.FindGameObjectWithTag("LevelEnd");
            if (levelStart == null)
            {
                start = false;
            }

            if (levelStart != null && levelEnd != null)
            {
                start = false;
            }
        }

        WeiChengNian.SetActive(true);



    }

    //在初始化之前就检测完成
    IEnumerator DetectionJieJiaRi()
    {
        // jilu collects the zero-padded date parts and is handed to GetData1 after a successful
        // parse.
        string jilu = "";
        bool Detection = true;
        // A failed request loops and a new one is sent; only a successful response with a DATE
        // header ends the loop.
        while (Detection)
        {
            string uri_baidu = "https://www.baidu.com";
            Debug.Log("开始获取服务器时间... 获取地址是: " + uri_baidu);
            DateTime dateTime = DateTime.Now;

            using UnityWebRequest WebRequest = new UnityWebRequest(uri_baidu);
            yield return WebRequest.SendWebRequest();

            if (WebRequest.isDone && string.IsNullOrEmpty(WebRequest.error))
            {
                Dictionary<string, string> dict = WebRequest.GetResponseHeaders();

                string key = "DATE";
                string date = null;
                if (dict != null && dict.ContainsKey(key))
                {
                    dict.TryGetValue(key, out date);
                }
                // A response without a DATE header ends the coroutine through yield break, so
                // GetData1 is never started.
                if (date == null)
                {
                    Debug.LogError("没有获取到key为DATE对应的Value值...");
                    yield break;
                }

                dateTime = FormattingGMT(date);
                Debug.Log(date + " ，转换后的网络时间：" + dateTime);
                Debug.Log(date.Split(',')[0]);
                // The local DateTime string's date part is split on '/', so its layout follows the
                // current culture. A one-character part gets a leading zero (5 becomes 05, 12
                // stays 12), and the parts are joined in printed order.
                string[] dateParts = dateTime.ToString().Split(' ')[0].Split('/');
                for (int i = 0; i < dateParts.Length; i++)
                {
                    if (dateParts[i].Length > 1)
                    {
                        jilu += dateParts[i];
                    }
                    else
                    {
                        jilu += "0" + dateParts[i];
                    }
                    Debug.Log(dateParts[i]);
                }
                Debug.LogError(jilu);
                Detection = false;
            }
        }
        //记得打开协程
        StartCoroutine(GetData1(jilu));
    }

    //获取假日数据
    IEnumerator GetData1(string date)
    {
        bool Detection1 = true;
        while (Detection1)
        {
            // The date string is appended as the d query parameter. The response body is only
            // logged, and a failure repeats the request until one succeeds.
            string uri_jiari = "http://tool.bitefu.net/jiari/?d=" + date;
            Debug.Log("开始获取服务器时间... 获取地址是: " + uri_jiari);
            using UnityWebRequest WebRequest = UnityWebRequest.Get(uri_jiari);
            yield return WebRequest.SendWebRequest();
            if (WebRequest.isDone && string.IsNullOrEmpty(WebRequest.error))
            {
                if (WebRequest.downloadHandler != null) Debug.Log(WebRequest.downloadHandler.text);

                Detection1 = false;
            }
        }
    }

    // 用于测试
    IEnumerator GetWebTime()
    {
        bool Detection = true;
        while (Detection)
        {
            string uri_baidu = "https://www.baidu.com";
            Debug.Log("开始获取服务器时间... 获取地址是: " + uri_baidu);
            DateTime dateTime = DateTime.Now;

            using UnityWebRequest WebRequest = new UnityWebRequest(uri_baidu);
            yield return WebRequest.SendWebRequest();

            if (WebRequest.isDone && string.IsNullOrEmpty(WebRequest.error))
            {

                Dictionary<string, string> dict = WebRequest.GetResponseHeaders();

                string key = "DATE";
                string date = null;
                if (dict != null && dict.ContainsKey(key))
                {
                    dict.TryGetValue(key, out date);
                }
                if (date == null)
                {
                    Debug.LogError("没有获取到key为DATE对应的Value值...");
                    yield break;
                }

                dateTime = FormattingGMT(date);
                Debug.Log(date + " ，转换后的网络时间：" + dateTime);
                Debug.Log(date.Split(',')[0]);
                Debug.Log(dateTime.ToString().Split(' ')[0]);

                // FormattingGMT returns local time, so the epoch is converted to local time too.
                // The difference is then the real count of seconds since the epoch.
                TimeSpan ts = dateTime - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                long timeStamp = (long)ts.TotalSeconds;
                Debug.Log("网络时间转时间戳：" + timeStamp);
            }
        }

    }

    //转换格式
    private DateTime FormattingGMT(string gmt)
    {
        // If parsing throws, the exception is logged and DateTime.MinValue is returned.
        DateTime resultDt = DateTime.MinValue;
        try
        {
            string strFormat = "";
            // A string with a +0 offset has GMT removed and is parsed with a zzz offset pattern. A
            // string still containing GMT uses a literal 'GMT' pattern instead. Anything else
            // falls back to Convert.ToDateTime in the current culture.
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", "");
                strFormat = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                strFormat = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            if (strFormat != "")
            {
                // AdjustToUniversal yields UTC, which the next line turns into local time, so this
                // path returns local time.
                resultDt = DateTime.ParseExact(gmt, strFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                resultDt = resultDt.ToLocalTime();
            }
            else
            {
                resultDt = Convert.ToDateTime(gmt);
            }
        }
        catch (Exception e) 
        {
            Debug.Log(e);
            Debug.LogError("时间转换错误..."); 
        }

        return resultDt;
    }

    //退出游戏
    public void QuitGame()
    {
        Application.Quit();
    }
}
