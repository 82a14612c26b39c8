using System.Collections.Generic;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native.Cwrapper;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Numbering starts at 1, so default(EventVisibility), which is 0, matches no named member.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden. It does not appear in-game.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is revealed. It is visible in-game.
        /// </summary>
        Revealed = 2,
    }
    /// <summary>
    /// Every call returns at once. Fetch results arrive later through the callback, so no data is
    /// available when the call returns. IncrementEvent takes an unsigned step count, so it can only
    /// raise an event's value.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events belonging to a game. Results will be returned
        /// via a callback.
        /// </summary>
        /// <remarks>This method will immediately return while the request
        /// is processed asynchronously.</remarks>
        /// <param name="source">The data source to fetch from.</param>
        /// <param name="callback">The callback to invoke when the result
        /// is available.</param>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a single event belonging to a game. Results will be
        /// returned via a callback.
        /// </summary>
        /// <remarks>This method will immediately return while the request
        /// is processed asynchronously.</remarks>
        /// <param name="source">The data source to fetch from.</param>
        /// <param name="eventId">The ID of the event to fetch.</param>
        /// <param name="callback">The callback to invoke when the result
        /// is available.</param>
        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments a cumulative event.
        /// </summary>
        /// <remarks>This method will immediately return while the event is
        /// incremented on the server.</remarks>
        /// <param name="eventId">Event id.</param>
        /// <param name="stepsToIncrement">The number of steps to
        /// increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
