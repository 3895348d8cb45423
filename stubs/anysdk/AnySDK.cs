// Stand-in for the AnySDK plugin (sign-in, pay, analytics): answers its listeners by message, with settings for the channel and user id.
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
	public enum UserActionResultCode { kInitSuccess = 0, kLoginSuccess = 1, kLogoutSuccess = 2, kExitPage = 3, kSwitchAccount = 4, kSubmitSpecialDataSuccess = 5 }

	public struct AnySDKParam
	{
		object mValue;

		public AnySDKParam(Dictionary<string, string> value) { mValue = value; }
		public AnySDKParam(int value) { mValue = value; }
		public AnySDKParam(string value) { mValue = value; }
	}

	public class AnySDK
	{
		public static string channelIdSetting = "000000";
		static AnySDK instance = new AnySDK();

		public static AnySDK getInstance() { return instance; }

		public string getChannelId() { return channelIdSetting; }
	}

	// A listener gets "code=<int>&msg=<text>" as the one string argument of its method.
	public static class AnySDKUtil
	{
		public static Dictionary<string, string> stringToDictionary(string message)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			int split = message.IndexOf("&msg=");
			dict["code"] = message.Substring(5, split - 5);
			dict["msg"] = message.Substring(split + 5);
			return dict;
		}

		internal static void Answer(MonoBehaviour listener, string method, int code, string msg)
		{
			if (listener != null) listener.gameObject.SendMessage(method, "code=" + code + "&msg=" + msg);
		}
	}

	public class AnySDKUser
	{
		public static string userIdSetting = "10001";
		static AnySDKUser instance = new AnySDKUser();
		MonoBehaviour mListener;
		string mMethod;

		public static AnySDKUser getInstance() { return instance; }

		// The SDK's init finishes at once.
		public void setListener(MonoBehaviour listener, string method)
		{
			mListener = listener;
			mMethod = method;
			AnySDKUtil.Answer(mListener, mMethod, (int)UserActionResultCode.kInitSuccess, "");
		}

		public bool isFunctionSupported(string functionName) { return functionName == "login"; }

		/// <summary>
		/// This stub's call does nothing, whereas AnySDK passes the named function and its argument
		/// on to the user plugin.
		/// </summary>
		public void callFuncWithParam(string functionName, AnySDKParam param) { }

		public void callFuncWithParam(string functionName, List<AnySDKParam> param) { }

		public void login()
		{
			AnySDKUtil.Answer(mListener, mMethod, (int)UserActionResultCode.kLoginSuccess, "{\"user_id\":\"" + userIdSetting + "\"}");
		}
	}

	public class AnySDKIAP
	{
		public const int kPaySuccess = 0;
		public const int kPayFail = 1;
		public const int kPayCancel = 2;
		public const int kPayTimeOut = 3;
		public const int kPayInfoInvalid = 4;
		static AnySDKIAP instance = new AnySDKIAP();
		MonoBehaviour mListener;
		string mMethod;

		public static AnySDKIAP getInstance() { return instance; }

		public void setListener(MonoBehaviour listener, string method) { mListener = listener; mMethod = method; }

		// No payment goes through.
		public void payForProduct(Dictionary<string, string> info, string pluginId)
		{
			AnySDKUtil.Answer(mListener, mMethod, kPayFail, "");
		}
	}

	public class AnySDKAnalytics
	{
		static AnySDKAnalytics instance = new AnySDKAnalytics();

		public static AnySDKAnalytics getInstance() { return instance; }

		/// <summary>
		/// These analytics calls record nothing in this stub, whereas AnySDK forwards them to its
		/// analytics plugin.
		/// </summary>
		public void callFuncWithParam(string functionName, AnySDKParam param) { }

		public void startSession() { }

		public void stopSession() { }

		public void setSessionContinueMillis(long millis) { }

		public void setCaptureUncaughtException(bool capture) { }
	}
}
