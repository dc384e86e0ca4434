// Replacement for the signal/injection library (StrangeIoC-style API): signals with ordered listeners.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public class BaseSignal
	{
		// Every listener in the order added: the key it was added under and the call taking the dispatched values.
		private readonly List<KeyValuePair<Delegate, Action<object[]>>> listeners = new List<KeyValuePair<Delegate, Action<object[]>>>();

		// The dispatched values' declared types (the signal's type arguments).
		internal virtual Type[] ValueTypes { get { return Type.EmptyTypes; } }

		// Hook for the context: called with the dispatched values, in order with the typed listeners.
		internal void AddRawListener(Action<object[]> call)
		{
			listeners.Add(new KeyValuePair<Delegate, Action<object[]>>(call, call));
		}

		protected void Add(Delegate key, Action<object[]> call)
		{
			// A callback added twice is kept twice here and runs twice on each dispatch;
			// StrangeIoC's typed signals add a given callback only once.
			if (key != null)
				listeners.Add(new KeyValuePair<Delegate, Action<object[]>>(key, call));
		}

		protected void Remove(Delegate key)
		{
			for (int i = listeners.Count - 1; i >= 0; i--)
			{
				if (Equals(listeners[i].Key, key))
				{
					listeners.RemoveAt(i);
					return;
				}
			}
		}

		protected void DispatchValues(object[] values)
		{
			foreach (var l in listeners.ToArray())
				l.Value(values);
		}
	}

	public class Signal : BaseSignal
	{
		public void AddListener(Action callback) { Add(callback, v => callback()); }
		public void RemoveListener(Action callback) { Remove(callback); }
		public void Dispatch() { DispatchValues(new object[0]); }
	}

	public class Signal<T> : BaseSignal
	{
		internal override Type[] ValueTypes { get { return new[] { typeof(T) }; } }
		public event Action<T> Listener { add { AddListener(value); } remove { RemoveListener(value); } }
		public void AddListener(Action<T> callback) { Add(callback, v => callback((T)v[0])); }
		public void RemoveListener(Action<T> callback) { Remove(callback); }
		public void Dispatch(T a) { DispatchValues(new object[] { a }); }
	}

	public class Signal<T, U> : BaseSignal
	{
		internal override Type[] ValueTypes { get { return new[] { typeof(T), typeof(U) }; } }
		public event Action<T, U> Listener { add { AddListener(value); } remove { RemoveListener(value); } }
		public void AddListener(Action<T, U> callback) { Add(callback, v => callback((T)v[0], (U)v[1])); }
		public void RemoveListener(Action<T, U> callback) { Remove(callback); }
		public void Dispatch(T a, U b) { DispatchValues(new object[] { a, b }); }
	}

	public class Signal<T, U, V> : BaseSignal
	{
		internal override Type[] ValueTypes { get { return new[] { typeof(T), typeof(U), typeof(V) }; } }
		public event Action<T, U, V> Listener { add { AddListener(value); } remove { RemoveListener(value); } }
		public void AddListener(Action<T, U, V> callback) { Add(callback, v => callback((T)v[0], (U)v[1], (V)v[2])); }
		public void RemoveListener(Action<T, U, V> callback) { Remove(callback); }
		public void Dispatch(T a, U b, V c) { DispatchValues(new object[] { a, b, c }); }
	}
}
