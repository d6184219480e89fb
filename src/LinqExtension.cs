/*
 * Adds three sequence helpers: running an action on each element, finding the position of the
 * first match, and pairing two sequences element by element.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public static class LinqExtension {

    public static void ForEach<T>(this IEnumerable<T> self, Action<T> action) {
        foreach (var i in self) {
		    action(i);
		}
	}
	
	public static int FirstIndexOf<T>(this IEnumerable<T> self, Func<T, bool> condition) {
		var count = 0;
		foreach (var i in self) {
			if (condition(i)) {
				return count;
			}
			count += 1;
		}
		// -1 means no element matched, which includes an empty sequence.
		return -1;
	}

	/// <summary>
	/// 二つの集合から対応する要素を走査し、resultSelectorの結果を列挙する。<br />
	/// 二つの集合の要素数が異なる場合は、要素数が短い方に合わせる。
	/// </summary>
	public static IEnumerable<TResult> Zip<TFirst, TSecond, TResult>(
        	this IEnumerable<TFirst> first, IEnumerable<TSecond> second, Func<TFirst, TSecond, TResult> resultSelector)
	{
        	var itFirst = first.GetEnumerator();
        	var itSecond = second.GetEnumerator();
        	// Stops as soon as either sequence ends, and the second is not advanced once the first
        	// has run out.
        	while (itFirst.MoveNext() && itSecond.MoveNext()) {
            		yield return resultSelector(itFirst.Current, itSecond.Current);
        	}
	}
}
