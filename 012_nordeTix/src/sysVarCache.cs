/*
 * Changes system variables and remembers each one's value from before the first change, so the
 * values can be written back later. On construction it subscribes to SystemVariableChanged. When a
 * cached variable is changed by anything other than this class, its saved entry is dropped, so a
 * later restore will not undo that outside change. Its own writes are hidden from that handler,
 * either with the changing flag or by detaching the handler. Dispose restores everything, so a
 * using block brings the variables back when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
	/// <summary>
	/// Caches original system variable values so they can be restored later.
	/// </summary>
	public sealed class SysVarCache : IEnumerable<KeyValuePair<string, object>>, IDisposable
	{
		#region Data members
		/// <summary>
		/// Private storage for the items we are setting.
		/// </summary>
		private Dictionary<string, object> items = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// We are iterating the cache changing values, so we ignore changes
		/// while we are doing that.
		/// </summary>
		private bool changing = false;

		/// <summary>
		/// Standard dispose pattern disposing flag.
		/// </summary>
		private bool disposed = false;
		#endregion	

		/// <summary>
		/// Constructor.
		/// </summary>
		public SysVarCache()
		{
			// add a handler to this event to enable automatic updates of the cache
			// if system variabdles are changed out from under us
			Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged += 
				new SystemVariableChangedEventHandler(OnSystemVariableChanged);
		}

		/// <summary>
		/// Processes the event that system variables have changed.
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Event object holding the parameters of the event.</param>
		private void OnSystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
		{
			// Writes made through Set and Restore(string) raise this event while changing is true,
			// so they are ignored here. Only outside changes remove an entry.
			if(!changing && e.Changed && items.ContainsKey(e.Name))
				items.Remove(e.Name);
		}

		/// <summary>
		/// Resets the changed system variables to their old values and removes them from the cache.
		/// </summary>
		public void Restore()
		{
			// After this call every changed variable has been written back, and Count is 0.
			Restore(true);
		}

		/// <summary>
		/// Resets the changed system variables to their old values and optionaly 
		/// removes them from the cache.
		/// </summary>
		/// <param name="clear">If true, removes all items from the cache.</param>
		public void Restore(bool clear)
		{
			// remove the handler to prevent the cache from clearing as we are
			// resetting system variables
			Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged -= 
				new SystemVariableChangedEventHandler(OnSystemVariableChanged);

			// The handler is detached for the loop because each write would raise the event. The
			// handler would then remove from items while foreach is enumerating it, and that
			// throws InvalidOperationException. The changing flag is not set here, so detaching is
			// the only guard. Removing with a new delegate works because delegates compare equal
			// by target and method.
			try
			{
				foreach(KeyValuePair<string, object> kvp in items)
				{
					object curval = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(kvp.Key);
					// object.Equals on boxed values also compares their types, so a stored short 3
					// and an int 3 are unequal and the write still happens.
					if(!object.Equals(curval, kvp.Value))
						Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable(kvp.Key, kvp.Value);
				}
			}
			finally
			{
				// re-apply the handler.
				Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged += 
					new SystemVariableChangedEventHandler(OnSystemVariableChanged);
			}

			// If a write throws, the exception leaves before this point, so every entry stays and
			// Restore can be tried again.
			if(clear)
				items.Clear();
		}

		/// <summary>
		/// Restores the named system variable to its value in the cache and removes it 
		/// from the cache.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool Restore(string name)
		{
			object saveval = null;

			// see if it's there and has an item
			if(items.TryGetValue(name, out saveval) && saveval != null)
			{
				// The current value is read first, so an entry that already matches is removed
				// without a write.
				object old = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(name);
				if(!object.Equals(old, saveval))
				{
					// Without this flag the handler would remove the entry during the write,
					// before the removal below reports its result.
					changing = true;	// set to ignore changed events
					try
					{
						Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable(name, saveval);
					}
					finally
					{
						changing = false;
					}
				}
			}

			// The entry is removed whether or not a write was needed. The result is false only
			// when the name was not cached, including a cached null value, which is dropped
			// without a write.
			return items.Remove(name);
		}

		/// <summary>
		/// Clears the contents of the internal cache, but does not restore.
		/// </summary>
		public void Clear()
		{
			items.Clear();
		}

		/// <summary>
		/// The count of items in the cache.
		/// </summary>
		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// Changes a system variable and adds it to the cache.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="newval"></param>
		private void Set(string name, object newval)
		{
			if(newval == null)
				throw new ArgumentNullException("newval");

			if(String.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			// The value is read before the write because that pre-change value is what goes into
			// the cache.
			object oldval = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(name);

			// only set it if it's changing.
			if(!object.Equals(oldval, newval))
			{
				changing = true;	// set to ignore changed events
				try
				{
					// The original is stored only on the first change. If X is 7, Set("X", 0)
					// caches 7, and a later Set("X", 2) still leaves 7, so Restore brings back 7.
					// If SetSystemVariable throws, nothing is cached and the finally clears the
					// flag.
					Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable(name, newval);

					// only add to the cache if not already there, since doing so would 
					// change the old value we already saved.
					if(!items.ContainsKey(name))
						items.Add(name, oldval);
				}
				finally
				{
					changing = false;
				}
			}
		}

		/// <summary>
		/// Sets the named system variables to the same value.  All system variables not already
		/// in the cache will be added.  Each system variable is retrieved from AutoCAD once.
		/// </summary>
		/// <param name="value">The value to be set for all variables.</param>
		/// <param name="names">The list of variables to set.</param>
		public void SetAll(object value, params string[] names)
		{
			// The check comes before the handler is detached, so a null array throws without
			// touching the subscription.
			if(names == null)
				throw new ArgumentNullException("names");

			// we don;t want the cache clearing each item as we are setting it, so
			// we unhook the event handlers while we set them all
			Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged -= 
				new SystemVariableChangedEventHandler(OnSystemVariableChanged);

			try
			{
				// Names that already hold the value are not cached. If one name throws, the loop
				// stops, and the names before it stay changed and cached.
				foreach(string name in names)
					Set(name, value);
			}
			finally
			{
				// always reset the event handler.
				Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged += 
					new SystemVariableChangedEventHandler(OnSystemVariableChanged);
			}
		}

		/// <summary>
		/// Saves the current values of the named variables into the cache.
		/// </summary>
		/// <param name="names">A list of system variable names to be saved to the cache.</param>
		public void Save(params string[] names)
		{
			if(names != null)
			{
				foreach(string name in names)
				{
					// An existing entry is never overwritten, so calling Save after Set keeps the
					// value from before Set. The dictionary ignores case, so "OSMODE" and "osmode"
					// share one entry.
					if(!items.ContainsKey(name))
						items.Add(name, Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(name));
				}
			}
		}

		/// <summary>
		/// Indexer to set and retrieve system variables.  The "get" returns the cached
		/// value if the variable is in the cache, otherwise the current system variable value.
		/// It also adds items to the cache when they are set.
		/// If a system variable is set to the same value, it will not be added to the cache.
		/// </summary>
		public object this[string name]
		{
			get
			{
				// A cached name returns its saved original, not its current value. After this["X"]
				// = 2 when X was 7, reading this["X"] gives 7.
				if(items.ContainsKey(name))
					return items[name];
				else
					return Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(name);
			}
			set
			{
				// Assigning the value a variable already holds adds nothing to the cache.
				// Assigning null throws ArgumentNullException.
				Set(name, value);
			}
		}

		#region IDisposable Members
		/// <summary>
		/// Implements the standard dispose pattern.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Actual implementation of the dispose pattern.
		/// </summary>
		/// <param name="disposing">flag indicating wither 
		/// we are being disposed (true) or finalized (false).</param>
		private void Dispose(bool disposing)
		{
			// Restore re-attaches the handler in its finally block, so the removal below must come
			// after it. In the reverse order the instance would stay subscribed.
			if(disposing)
			{
				// restore all system variables
				Restore();

				// remove all event handlers
				Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged -= 
					new SystemVariableChangedEventHandler(OnSystemVariableChanged);

				GC.SuppressFinalize(this);
			}

			// The flag is set on both paths, so the finalizer does nothing after an explicit
			// Dispose.
			disposed = true;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~SysVarCache()
		{
			if(!disposed)
			{
				// The finalizer path neither restores variables nor unsubscribes. Only Dispose()
				// undoes the changes.
				Dispose(false);
			}
		}
		#endregion

		#region IEnumerable<KeyValuePair<string,object>> Members

		/// <summary>
		/// Returns an enumerator for the cached system variables.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			// This enumerates the live dictionary. A Set, Remove, Clear or outside change to a
			// cached variable during enumeration makes the next step throw.
			return items.GetEnumerator();
		}
		#endregion

		#region IDictionary<string,object>
		/// <summary>
		/// Determines whether a variable is contained in the cache.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Contains(string key)
		{
			return items.ContainsKey(key);
		}

		/// <summary>
		/// The collection of cached keys.
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				// This is a live view of the dictionary, not a copy, so it reflects later changes
				// to the cache.
				return items.Keys;
			}
		}

		/// <summary>
		/// Removes a variable from the cache, but does not restore its value.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Remove(string key)
		{
			return items.Remove(key);
		}


		/// <summary>
		/// The collection of cached system variable values.
		/// </summary>
		public ICollection<object> Values
		{
			get
			{
				return items.Values;
			}
		}
		#endregion


		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
		#endregion

	}
}
