/*
 * Declares a client that fetches all events or one event by id from a chosen DataSource, reporting
 * through callbacks with a ResponseStatus, and increments events by unsigned steps.
 */
using System;
using System.Collections.Generic;

using GooglePlayGames.BasicApi;


namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);
        
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
    
    public enum EventVisibility
    {
        Revealed = 2,
        Hidden = 1,
    }
}
