// Stand-in for UniRx.Triggers: the destroy trigger behind AddTo and the pointer down/up observables of a uGUI object.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
	public class ObservableDestroyTrigger : MonoBehaviour
	{
		readonly List<IDisposable> disposables = new List<IDisposable>();
		bool isDestroyed;

		public void AddDisposableOnDestroy(IDisposable disposable)
		{
			if (isDestroyed) disposable.Dispose();
			else disposables.Add(disposable);
		}

		void OnDestroy()
		{
			isDestroyed = true;
			var current = disposables.ToArray();
			disposables.Clear();
			foreach (var d in current) d.Dispose();
		}
	}

	public class ObservablePointerDownTrigger : MonoBehaviour, IPointerDownHandler
	{
		/// <summary>
		/// This subject never completes when the object is destroyed, unlike UniRx, whose trigger
		/// sends OnCompleted from OnDestroy.
		/// </summary>
		readonly Subject<PointerEventData> onPointerDown = new Subject<PointerEventData>();

		public void OnPointerDown(PointerEventData eventData)
		{
			onPointerDown.OnNext(eventData);
		}

		public IObservable<PointerEventData> OnPointerDownAsObservable()
		{
			return onPointerDown;
		}
	}

	public class ObservablePointerUpTrigger : MonoBehaviour, IPointerUpHandler
	{
		readonly Subject<PointerEventData> onPointerUp = new Subject<PointerEventData>();

		public void OnPointerUp(PointerEventData eventData)
		{
			onPointerUp.OnNext(eventData);
		}

		public IObservable<PointerEventData> OnPointerUpAsObservable()
		{
			return onPointerUp;
		}
	}

	public static class ObservableTriggerExtensions
	{
		public static IObservable<PointerEventData> OnPointerDownAsObservable(this UIBehaviour component)
		{
			return getOrAdd<ObservablePointerDownTrigger>(component.gameObject).OnPointerDownAsObservable();
		}

		public static IObservable<PointerEventData> OnPointerUpAsObservable(this UIBehaviour component)
		{
			return getOrAdd<ObservablePointerUpTrigger>(component.gameObject).OnPointerUpAsObservable();
		}

		static T getOrAdd<T>(GameObject go) where T : Component
		{
			var trigger = go.GetComponent<T>();
			if (trigger == null) trigger = go.AddComponent<T>();
			return trigger;
		}
	}
}
