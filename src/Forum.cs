using System;
using System.Text;
using Apollo;

public static class Forum
{
	public static void Show()
	{
		try
		{
			string strURL = ConstructURL();
			(IApollo.Instance.GetService(ApolloServiceType.Common) as IApolloCommonService).OpenUrl(strURL);
		}
		catch (InvalidOperationException)
		{
			Logger.Log("Setting, Forum: Error displaying forum.");
		}
	}
	
	private static string ConstructURL()
	{
		ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo();
		if (accountInfo == null)
		{
			// Thrown so that Show catches it and only logs it when no account is logged in.
			throw new InvalidOperationException();
		}
		
		// to generate opencode
		string dataFormat = "{0},{1},{2},{3}";
		StringBuilder sbDataTemp = new StringBuilder();
		if (accountInfo.Platform == ApolloPlatform.QQ)
		{
			// Opencode is the Base64 of "openid,accesstoken,appid,type", where type is 1 for QQ
			// and 2 for WeChat; for other platforms it is empty.
			sbDataTemp.AppendFormat(dataFormat, accountInfo.OpenId, accountInfo.GetToken(ApolloTokenType.Access).Value, "YOUR_QQ_APP_ID", 1);
		}
		else if (accountInfo.Platform == ApolloPlatform.Wechat)
		{
			sbDataTemp.AppendFormat(dataFormat, accountInfo.OpenId, accountInfo.GetToken(ApolloTokenType.Access).Value, "YOUR_WECHAT_APP_ID", 2);
		}
		string strOpenCode = Convert.ToBase64String(Encoding.ASCII.GetBytes(sbDataTemp.ToString()));
		
		// to generate post url
		StringBuilder sbUrl = new StringBuilder();
		sbUrl.Append("https://forum.example/forum.php?mod=forumdisplay");
		sbUrl.AppendFormat("&fid={0}&ADTAG={1}&opencode={2}", 56672, UrlEncodeSpecifiedCharactersOnly("game.app.hlsj"), UrlEncodeSpecifiedCharactersOnly(strOpenCode));
		return sbUrl.ToString();
	}
	
	private static string UrlEncodeSpecifiedCharactersOnly(string param)
	{
		// encoding: '=' => %3D
		// Tested: '=' will NOT work, '%3D' works OK.
		StringBuilder sb = new StringBuilder(param);
		// '=' (the Base64 padding) and '+' are encoded here, as a query string reads a raw '+' as a
		// space; '/' is legal in a query string and stays unchanged.
		sb.Replace("=", "%3D");
		sb.Replace("+", "%2B");
		return sb.ToString();
	}
}
