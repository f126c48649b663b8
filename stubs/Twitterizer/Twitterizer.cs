// Stand-in for the Twitterizer Twitter client library: no package is served and the program must not
// reach the Twitter service. TwitterStatus.Update never opens a socket: it appends the status text to a
// file (tweets.log beside the program, or the file named by X10D_TWEET_LOG) and answers Success, or an
// error when any of the four tokens is empty.
using System;
using System.IO;

namespace Twitterizer
{
	public class OAuthTokens
	{
		public string AccessToken;
		public string AccessTokenSecret;
		public string ConsumerKey;
		public string ConsumerSecret;
	}

	public class StatusUpdateOptions
	{
		public bool UseSSL;
	}

	public enum RequestResult
	{
		Success,
		Unauthorized,
		Unknown
	}

	public class TwitterResponse<T>
	{
		public RequestResult Result;
		public string ErrorMessage;
		public T ResponseObject;
	}

	public class TwitterStatus
	{
		public string Text;
		public DateTime CreatedDate;

		public static string LogFile = Environment.GetEnvironmentVariable("X10D_TWEET_LOG") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tweets.log");

		public static TwitterResponse<TwitterStatus> Update(OAuthTokens tokens, string text, StatusUpdateOptions options)
		{
			TwitterResponse<TwitterStatus> response = new TwitterResponse<TwitterStatus>();
			if (String.IsNullOrEmpty(tokens.AccessToken) || String.IsNullOrEmpty(tokens.AccessTokenSecret) ||
				String.IsNullOrEmpty(tokens.ConsumerKey) || String.IsNullOrEmpty(tokens.ConsumerSecret))
			{
				response.Result = RequestResult.Unauthorized;
				response.ErrorMessage = "Could not authenticate you (empty OAuth token).";
				return response;
			}
			TwitterStatus status = new TwitterStatus();
			status.Text = text;
			status.CreatedDate = DateTime.Now;
			File.AppendAllText(LogFile, text.Replace("\n", " ") + "\n");
			response.Result = RequestResult.Success;
			response.ResponseObject = status;
			return response;
		}
	}
}
