using System;

namespace Donuts.Common
{
	public class SingletonBase<T> where T : class, new()
	{
		// Created on first access; master tables read it from a worker thread, so creation is locked.
		static readonly Lazy<T> instance = new Lazy<T>( () => new T(), true );

		public static T Instance {
			get { return instance.Value; }
		}
	}
}
