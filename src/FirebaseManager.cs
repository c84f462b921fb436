/*
 * Connects the game to Firebase analytics and push messaging. Start checks Firebase dependencies,
 * then registers the messaging handlers and enables analytics collection. Other code logs
 * analytics events through the public Log methods. A push message that was not opened from the
 * notification tray fills the title and body texts, keeps any link from its data and raises
 * NOTIFICATION_READY. ShowNotification, CloseNotification and CallForAction then show and hide the
 * panel, pause and resume music through GameManager, and open the link.
 */
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;

public class FirebaseManager : MonoBehaviour {

	private  GameManager gManager;

	public Text title;
	public Text message;
	public GameObject panelNotification;
	private string httpLink;

	/// <summary>
	/// Set true only by a received message that was not opened from the tray; cleared by
	/// CloseNotification or by a message that was opened.
	/// </summary>
	public bool NOTIFICATION_READY = false;
	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	private void Start()
	{
		NOTIFICATION_READY = false;

		dependencyStatus = FirebaseApp.CheckDependencies();
		// When dependencies are missing, handlers are registered only after the async fix
		// succeeds; if the second check still fails, no handlers are added and analytics is not
		// configured.
		if (dependencyStatus != DependencyStatus.Available)
		{
			FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
			{
				dependencyStatus = FirebaseApp.CheckDependencies();
				if (dependencyStatus == DependencyStatus.Available)
				{
					FirebaseMessaging.TokenReceived += OnTokenReceived;
					FirebaseMessaging.MessageReceived += OnMessageReceived;

					InitializeFirebase();
				}
			});
		}
		else
		{
			FirebaseMessaging.TokenReceived += OnTokenReceived;
			FirebaseMessaging.MessageReceived += OnMessageReceived;

			InitializeFirebase();
		}
		
		// Assigned whether or not Firebase is ready, because ShowNotification and
		// CloseNotification call it.
		gManager = GameManager.instance;
	}
	
	private void InitializeFirebase()
	{
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
		FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
	}
	
	public void LogFirebaseEvent(string name)
	{
		FirebaseAnalytics.LogEvent(name);
	}
	
	public void FirebaseLogCurrentLevel(int level)
	{
		FirebaseAnalytics.LogEvent("progress", "level", level);
	}
	
	public void FirebaseLogScore(int score)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, score);
	}
	
	public void FirebaseMultipleLog()
	{
	}

	public void FirebaseLogLevelUp(int level)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, FirebaseAnalytics.ParameterLevel, level);
	}
	
	public void OnTokenReceived(object sender, TokenReceivedEventArgs token) {
	}

	public void OnMessageReceived (object sender, MessageReceivedEventArgs e) {
		
		if (!e.Message.NotificationOpened)
		{
			try
			{
				title.text = e.Message.Notification.Title;
			}
			catch
			{
			}
			
			try
			{
				message.text = e.Message.Notification.Body;
			}
			catch
			{
			}

			// Cleared first so a message without a link cannot reuse the previous message's link.
			// Each empty catch leaves the earlier value in place when that part of the message is
			// missing.
			httpLink = null;
			try
			{
				foreach (KeyValuePair<string, string> si in e.Message.Data)
				{
					// If several entries match, the last one read wins.
					if (!string.IsNullOrEmpty(si.Key) && si.Key.Equals("HTTP_LINK"))
					{
						httpLink = si.Value;
					}
				}
			}
			catch
			{
			}

			NOTIFICATION_READY = true;
		}
		else
		{
			NOTIFICATION_READY = false;
		}
	}

	public void ShowNotification()
	{
		gManager.PauseBackgroundMusic(true);
		panelNotification.SetActive(true);
	}

	public void CloseNotification()
	{
		NOTIFICATION_READY = false;
		panelNotification.SetActive(false);
		gManager.PauseBackgroundMusic(false);

	}

	public void CallForAction()
	{
		try
		{ 
			// Does nothing when the last message carried no link.
			if (!string.IsNullOrEmpty(httpLink))
			{
				Application.OpenURL(httpLink);
			}
		}
		catch
		{
		}
	}
}
