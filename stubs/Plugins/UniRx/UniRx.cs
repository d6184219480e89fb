// Stand-in for UniRx (namespace UniRx) over System.Reactive: ReactiveProperty, CompositeDisposable, Unit, AddTo, Observable.Interval on the engine's frame loop, the chained operators and the uGUI event observables.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
	public struct Unit : IEquatable<Unit>
	{
		public static Unit Default { get { return default(Unit); } }
		public bool Equals(Unit other) { return true; }
		public override bool Equals(object obj) { return obj is Unit; }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return "()"; }
	}

	// Subscribing pushes the current value at once, then every change; setting an equal value does not notify.
	public class ReactiveProperty<T> : IObservable<T>, IDisposable
	{
		T value;
		readonly Subject<T> changed = new Subject<T>();

		public ReactiveProperty() : this(default(T)) { }

		public ReactiveProperty(T initialValue)
		{
			value = initialValue;
		}

		public T Value
		{
			get { return value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
				this.value = value;
				changed.OnNext(value);
			}
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			observer.OnNext(value);
			return changed.Subscribe(observer);
		}

		public IDisposable Subscribe(Action<T> onNext)
		{
			return Subscribe(System.Reactive.Observer.Create(onNext));
		}

		public void Dispose()
		{
			changed.OnCompleted();
		}

		public override string ToString()
		{
			return value == null ? "(null)" : value.ToString();
		}
	}

	public sealed class CompositeDisposable : IDisposable
	{
		readonly List<IDisposable> items = new List<IDisposable>();
		bool disposed;

		public void Add(IDisposable item)
		{
			if (disposed) item.Dispose();
			else items.Add(item);
		}

		// Disposes every item and empties the container; it stays usable.
		public void Clear()
		{
			var current = items.ToArray();
			items.Clear();
			foreach (var item in current) item.Dispose();
		}

		public void Dispose()
		{
			disposed = true;
			Clear();
		}
	}

	public static class DisposableExtensions
	{
		public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
		{
			container.Add(disposable);
			return disposable;
		}

		// Disposed when the component's GameObject is destroyed (at once if it is already gone).
		public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
		{
			if (gameObjectComponent == null) {
				disposable.Dispose();
				return disposable;
			}
			var go = gameObjectComponent.gameObject;
			var trigger = go.GetComponent<Triggers.ObservableDestroyTrigger>();
			if (trigger == null) trigger = go.AddComponent<Triggers.ObservableDestroyTrigger>();
			trigger.AddDisposableOnDestroy(disposable);
			return disposable;
		}
	}

	// Subscribe(Action<T>) on these observables is System.Reactive's System.ObservableExtensions; a UniRx one would be ambiguous beside `using System;`.
	public static class Observable
	{
		// Ticks on the engine's frame loop with scaled time, at most once a frame, the wait restarting after each tick
		// (as UniRx's main-thread scheduler does with WaitForSeconds).
		public static IObservable<long> Interval(TimeSpan period)
		{
			return Rx.Create<long>(observer => {
				var seconds = (float)period.TotalSeconds;
				var elapsed = 0f;
				var count = 0L;
				var stopped = false;
				Action tick = () => {
					if (stopped) return;
					elapsed += Time.deltaTime;
					if (elapsed < seconds) return;
					elapsed = 0f;
					observer.OnNext(count++);
				};
				EngineLoop.Frame += tick;
				return Disposable.Create(() => {
					stopped = true;
					EngineLoop.Frame -= tick;
				});
			});
		}

		public static IObservable<TResult> SelectMany<TSource, TResult>(this IObservable<TSource> source, Func<TSource, IObservable<TResult>> selector)
		{
			return Rx.SelectMany(source, selector);
		}

		public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
		{
			return Rx.Skip(source, count);
		}

		public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
		{
			return Rx.TakeUntil(source, other);
		}

		public static IObservable<T> Repeat<T>(this IObservable<T> source)
		{
			return Rx.Repeat(source);
		}

		internal static IObservable<Unit> FromEvent(UnityEvent unityEvent)
		{
			return Rx.Create<Unit>(observer => {
				UnityAction handler = () => observer.OnNext(Unit.Default);
				unityEvent.AddListener(handler);
				return Disposable.Create(() => unityEvent.RemoveListener(handler));
			});
		}

		internal static IObservable<T> FromEvent<T>(UnityEvent<T> unityEvent)
		{
			return Rx.Create<T>(observer => {
				UnityAction<T> handler = observer.OnNext;
				unityEvent.AddListener(handler);
				return Disposable.Create(() => unityEvent.RemoveListener(handler));
			});
		}
	}

	public static class UnityUIComponentExtensions
	{
		public static IObservable<Unit> OnClickAsObservable(this Button button)
		{
			return Observable.FromEvent(button.onClick);
		}

		// The old UniRx name: emits each text change, not the current text.
		public static IObservable<string> OnValueChangeAsObservable(this InputField inputField)
		{
			return Observable.FromEvent(inputField.onValueChange);
		}
	}
}
