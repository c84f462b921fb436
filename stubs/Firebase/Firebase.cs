// Stand-in for the Firebase plug-in: dependencies are always available, analytics prints each event,
// and push messages arrive when the host calls FirebaseMessaging.Deliver.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#pragma warning disable 67

namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableOther
	}

	public class FirebaseApp
	{
		/// <summary>
		/// Always returns Available in this stub, unlike Firebase, which checks the device (Google
		/// Play services on Android) and can report a missing dependency.
		/// </summary>
		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}

		public static Task<DependencyStatus> FixDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLevelUp = "level_up";
		public const string EventPostScore = "post_score";
		public const string ParameterLevel = "level";
		public const string ParameterScore = "score";
		public const string UserPropertySignUpMethod = "sign_up_method";

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			Console.Out.WriteLine("[analytics] collection " + (enabled ? "enabled" : "disabled"));
		}

		public static void SetUserProperty(string name, string property)
		{
			Console.Out.WriteLine("[analytics] user " + name + "=" + property);
		}

		public static void LogEvent(string name)
		{
			Console.Out.WriteLine("[analytics] " + name);
		}

		public static void LogEvent(string name, string parameterName, long parameterValue)
		{
			Console.Out.WriteLine("[analytics] " + name + " " + parameterName + "=" + parameterValue);
		}
	}
}

namespace Firebase.Messaging
{
	public class FirebaseNotification
	{
		public string Title { get; internal set; }
		public string Body { get; internal set; }
	}

	public class FirebaseMessage
	{
		public bool NotificationOpened { get; internal set; }
		public FirebaseNotification Notification { get; internal set; }
		public IDictionary<string, string> Data { get; internal set; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; internal set; }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
	}

	public static class FirebaseMessaging
	{
		/// <summary>
		/// Never raised in this stub, unlike Firebase, which raises it when the app gets a
		/// registration token; MessageReceived fires only from Deliver.
		/// </summary>
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

		// Stand-in only: the host calls this when a push message arrives (the app is open, so not "opened").
		public static void Deliver(string title, string body, string link)
		{
			var data = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(link))
			{
				data["HTTP_LINK"] = link;
			}
			var message = new FirebaseMessage
			{
				Notification = new FirebaseNotification { Title = title, Body = body },
				Data = data
			};
			MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = message });
		}
	}
}
