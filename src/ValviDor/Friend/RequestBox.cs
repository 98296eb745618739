using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValviDor.Friend
{
	// A list of Request
	// Provides events
	public class RequestBox
	{
		/// <summary>
		/// This is a capacity hint only. The list still grows beyond 30.
		/// </summary>
		private const Int32 EstimatedInitialCapacity = 30;
		private List<Request> Requests;			// initial capacity is a performance tweak,  while providing little readibility: https://msdn.microsoft.com/en-us/library/y52x03h2(v=vs.110).aspx


		// Raised when requests are added, cleared or replaced
		// Normally this can be understood as "List Changed" or "Dirty Set"
		public event Action<ReadOnlyCollection<Request>> OnRefresh;


		// Raised when a single request is removed
		public event Action<Request> OnRemove;


		// Raised when anything is added or removed, meaning that the view potentially need be updated
		// Can be seen as "List Changed" as well
		public event System.Action OnAnyModification;


		// Store requests in a list and expose the interfaces for adding and removing, fetching data and recieving messages (from server) on changes 
		public RequestBox()
		{
			Requests = new List<Request>(EstimatedInitialCapacity);
		}


		// Get all requests
		public ReadOnlyCollection<Request> Get()
		{
			// Returns a read-only view over the live list rather than a copy, so it reflects later
			// changes.
			return new ReadOnlyCollection<Request>(Requests);
		}


		// Get number of requests
		public Int32 Count
		{
			get { return Requests.Count; }
		}


		// Add a request
		public void Add(Request req)
		{
			// Duplicate uins are not rejected. Remove and Find act on the first match only.
			Requests.Add(req);

			if (OnRefresh != null)
				OnRefresh(this.Get());

			if (OnAnyModification != null)
				OnAnyModification();
		}


		// Remove a request from requests (Return true if the specific request is found in requests)
		public bool Remove(UInt32 Uin)
		{
			Logger.Log(String.Format("Friend, RequestBox: Remove {0}",Uin));
			// Only the first request with this uin is removed. Removal raises OnRemove, not
			// OnRefresh.
			int idx = Requests.FindIndex(x => x.Uin == Uin);
			if (idx != -1)
			{
				// found
				Logger.Log(String.Format("Friend, RequestBox: Remove FOUND"));
				var deleted = Requests[idx];
				Requests.RemoveAt(idx);

				if (OnRemove != null)
					OnRemove(deleted);

				if (OnAnyModification != null)
					OnAnyModification();

				return true;
			}
			else
			{
				// not found
				Logger.Log(String.Format("Friend, RequestBox: Remove NOT Found"));
				return false;
			}
		}

		// Overload of Remove with a Request input instead of Uin.
		public bool Remove(Request req)
		{
			return Remove(req.Uin);
		}


		// Clear up all requests (both the data set and the display views)
		public void Clear()
		{
			// Clearing raises OnRefresh and OnAnyModification even when the list was already
			// empty.
			Requests.Clear();

			if (OnRefresh != null)
				OnRefresh(this.Get());

			if (OnAnyModification != null)
				OnAnyModification();
		}


		// Find out a specific request by Uin
		public Request Find(UInt32 Uin)
		{
			int idx = Requests.FindIndex(x => x.Uin == Uin);
			return (idx == -1) ?
				null :
				Requests[idx];
		}


		/// <summary>
		/// Replace all items in this <see cref="RequestBox"/>.
		/// </summary>
		/// <remarks>
		/// Typical use: Pull all requests from server and update the "RequestBox"
		/// </remarks>
		public void Replace(IEnumerable<Request> reqs)
		{
			// Clear followed by insert refills the same list instance, so views handed out earlier
			// see the new contents.
			Requests.Clear();
			Requests.InsertRange(0, reqs);

			if (OnRefresh != null)
				OnRefresh(this.Get());

			if (OnAnyModification != null)
				OnAnyModification();
		}

	}	// class RequestBox

}	// namespace
