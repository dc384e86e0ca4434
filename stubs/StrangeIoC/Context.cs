// Replacement for the signal/injection library (StrangeIoC-style API): [Inject], context bindings, commands.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

namespace strange.extensions.context.api
{
	public interface IContext
	{
	}
}

namespace strange.extensions.command.impl
{
	public abstract class Command
	{
		public abstract void Execute();
	}
}

namespace strange.extensions.context.impl
{
	public abstract class Context : IContext
	{
		public static Context Current { get; private set; }

		private readonly Dictionary<Type, Type> bindings = new Dictionary<Type, Type>();
		private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
		private readonly Dictionary<Type, Type> mediators = new Dictionary<Type, Type>();
		private readonly Dictionary<View, Mediator> registered = new Dictionary<View, Mediator>(ReferenceEqualityComparer.Instance);

		protected Context()
		{
			Current = this;
		}

		public void Start()
		{
			mapBindings();
		}

		protected abstract void mapBindings();

		protected void BindSingleton<TInterface, TImpl>() where TImpl : TInterface, new()
		{
			bindings[typeof(TInterface)] = typeof(TImpl);
		}

		protected void BindSignal<TSignal>() where TSignal : BaseSignal, new()
		{
			bindings[typeof(TSignal)] = typeof(TSignal);
		}

		protected void BindMediator<TView, TMediator>() where TView : View where TMediator : Mediator
		{
			mediators[typeof(TView)] = typeof(TMediator);
		}

		protected void BindCommand<TSignal, TCommand>() where TSignal : BaseSignal, new() where TCommand : Command, new()
		{
			if (!bindings.ContainsKey(typeof(TSignal)))
				BindSignal<TSignal>();
			BaseSignal signal = Get<TSignal>();
			Type[] types = signal.ValueTypes;
			signal.AddRawListener(values =>
			{
				var command = new TCommand();
				Inject(command, values, types);
				command.Execute();
			});
		}

		public T Get<T>()
		{
			return (T)Get(typeof(T));
		}

		public object Get(Type type)
		{
			object instance;
			if (instances.TryGetValue(type, out instance))
				return instance;
			Type impl;
			if (!bindings.TryGetValue(type, out impl))
			{
				if (!typeof(BaseSignal).IsAssignableFrom(type) || type.IsAbstract)
					throw new InvalidOperationException("No binding for " + type.FullName);
				impl = type;
			}
			instance = Activator.CreateInstance(impl);
			instances[type] = instance;
			Inject(instance);
			return instance;
		}

		public void Inject(object target)
		{
			Inject(target, new object[0], Type.EmptyTypes);
		}

		// Fills target's [Inject] properties: first from the given values (matched by their types, each used once),
		// then from the bindings.
		private void Inject(object target, object[] values, Type[] types)
		{
			bool[] used = new bool[values.Length];
			foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.IsDefined(typeof(InjectAttribute), true))
					continue;
				int found = -1;
				for (int i = 0; i < values.Length && found < 0; i++)
				{
					if (!used[i] && p.PropertyType.IsAssignableFrom(types[i]))
						found = i;
				}
				if (found >= 0)
				{
					used[found] = true;
					p.SetValue(target, values[found]);
				}
				else
				{
					p.SetValue(target, Get(p.PropertyType));
				}
			}
		}

		internal void RegisterView(View view)
		{
			Type mediatorType;
			if (registered.ContainsKey(view) || !mediators.TryGetValue(view.GetType(), out mediatorType))
				return;
			var mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
			registered[view] = mediator;
			Inject(mediator, new object[] { view }, new[] { view.GetType() });
			mediator.OnRegister();
		}

		internal void RemoveView(View view)
		{
			Mediator mediator;
			if (!registered.TryGetValue(view, out mediator))
				return;
			registered.Remove(view);
			mediator.OnRemove();
		}
	}

	public class ContextView : MonoBehaviour
	{
		public Context context;
	}
}
