/*
 * Extension helpers over dictionaries, sequences, sets, tuples and arrays. The GetOrCreate
 * overloads all lead to one method that stores a factory result when a key is missing. The
 * DistinctBy overloads all lead to one iterator that records the keys it has seen in a HashSet the
 * caller can get back. Many helpers are lazy iterators, so their bodies run only when the result
 * is enumerated, and again on each new enumeration.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace WelvaVia {
	internal static class Linq {
		public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) where TValue : new() =>
			dictionary.GetOrCreate(key, _ => new());

		/// <summary>
		/// The caller evaluates newValue even when the key exists, but it is stored only when the
		/// key is missing.
		/// </summary>
		public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue? newValue) =>
			dictionary.GetOrCreate(key, _ => newValue);

		public static TValue? GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue?> dictionary, TKey key, System.Func<TKey, TValue?> createNewValue) {
			if(!dictionary.TryGetValue(key, out var value)) {
				// The assignment both stores and returns the created value, so the factory runs
				// only when the key is missing, and a null result is stored as well.
				return dictionary[key] = createNewValue(key);
			}
			return value;
		}

		public static TValue? GetOrReturn<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey? key, TValue? defaultValue) {
			// A null key goes straight to defaultValue, so the dictionary is never searched with
			// null.
			if(key is not null && dictionary.TryGetValue(key, out var result))
				return result;

			return defaultValue;
		}

		/// <summary>
		/// Lets loops over a dictionary write var (key, value).
		/// </summary>
		public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp, out TKey key, out TValue value) {
			key = kvp.Key;
			value = kvp.Value;
		}

		/// <summary>
		/// Lazily lifts each struct to T?, so the result can be mixed with sequences or defaults
		/// that hold null.
		/// </summary>
		public static IEnumerable<T?> Nullable<T>(this IEnumerable<T> source) where T : struct {
			foreach(T value in source) {
				yield return value;
			}
		}

		public static HashSet<T> ToHashSet1<T>(this IEnumerable<T> objects) => objects.ToHashSet();

		/// <summary>
		/// Items already in the set are skipped without error, because HashSet.Add returns false
		/// instead of throwing.
		/// </summary>
		public static void AddRange<T>(this HashSet<T> hashSet, IEnumerable<T> objects) {
			foreach(T value in objects) {
				hashSet.Add(value);
			}
		}

		public static IEnumerable<TSource> DistinctBy<TSource>(this IEnumerable<TSource> source, out HashSet<TSource> hashSet) => source.DistinctBy(t => t, out hashSet);

		public static IEnumerable<TSource> DistinctBy<TSource>(this IEnumerable<TSource> source, HashSet<TSource> hashSet) => source.DistinctBy(t => t, hashSet);

		/// <summary>
		/// The set is created at once but filled only as the returned iterator is walked, so it
		/// stays empty until the caller enumerates.
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector, out HashSet<TKey> hashSet) {
			hashSet = new();
			return source.DistinctBy(keySelector, hashSet);
		}

		/// <summary>
		/// Borrowed from .NET's internals
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector, HashSet<TKey> hashSet) {
			// Seen keys live in the passed set, so filtering can span several calls that share it.
			// For example, keys a, b, a yield the first a and then b. Enumerating the result a
			// second time yields nothing, because every key is already in the set.
			foreach(TSource element in source) {
				if(hashSet.Add(keySelector(element)))
					yield return element;
			}
		}

		public static void AddRange<T>(this BindingList<T> bindingList, IEnumerable<T> objects) {
			foreach(T value in objects) {
				bindingList.Add(value);
			}
		}

		/// <summary>
		/// Lets a caller write x.IsContainedIn(1, 2, 3). Matching uses Enumerable.Contains.
		/// </summary>
		public static bool IsContainedIn<T>(this T item, params T[] items) => item.IsContainedIn(items.AsEnumerable());
		public static bool IsContainedIn<T>(this T item, IEnumerable<T> collection) => collection.Contains(item);
		/// <summary>
		/// Does same as `source.Where(item => item.IsContainedIn(enumerable))`
		/// </summary>
		public static IEnumerable<T> WhereContainedIn<T>(this IEnumerable<T> source, IEnumerable<T> enumerable) =>
			source.Where(item => item.IsContainedIn(enumerable));

		/// <summary>
		/// Each source item scans enumerable again, so the cost grows with the product of both
		/// lengths, and a lazy enumerable is re-run once per item.
		/// </summary>
		public static IEnumerable<T> WhereNotContainedIn<T>(this IEnumerable<T> source, IEnumerable<T> enumerable) =>
			source.Where(item => !item.IsContainedIn(enumerable));

		/// <summary>
		/// Turns a single value, even null, into a lazy one-element sequence.
		/// </summary>
		public static IEnumerable<T> ToEnumerable<T>(this T self) {
			yield return self;
		}

		public static IEnumerable<T> Enumerate<T>(this (T, T) tuple) {
			yield return tuple.Item1;
			yield return tuple.Item2;
		}

		public static IEnumerable<T> Enumerate<T>(this (T, T, T) tuple) {
			yield return tuple.Item1;
			yield return tuple.Item2;
			yield return tuple.Item3;
		}

		//https://stackoverflow.com/a/24957042
		public static Dictionary<TKey, T[]> GroupToDictionary<T, TKey>(this IEnumerable<T> source, System.Func<T, TKey> keySelector) =>
			source.GroupBy(keySelector)
			  .ToDictionary(
			  g => g.Key,
			  g => g.ToArray()
			  );

		public static IEnumerable<string> TrimAndRemoveNullOrEmpty(this IEnumerable<string> collection) =>
			collection.NonNull().Select(x => x.Trim()).Where(x => !Text.IsNullOrEmpty(x));

		/// <summary>
		/// Dropping nulls first lets the Trim in TrimAndRemoveNullOrEmpty run without a null check.
		/// </summary>
		public static IEnumerable<T> NonNull<T>(this IEnumerable<T> collection) where T : class =>
			collection.Where(x => x is not null);

		public static IEnumerable<T> Coalesce<T>(this IEnumerable<T> collection, T valueWhenNull) where T : class =>
			collection.Select(x => x ?? valueWhenNull);

		/// <summary>
		/// With an empty sequence, the result is the caller's defaultValue instead of default(T). A
		/// null first element is still returned as it is.
		/// </summary>
		public static T FirstOrDefault<T>(this IEnumerable<T> collection, T defaultValue) {
			using var enumerator = collection.GetEnumerator();
			return enumerator.MoveNext() ? enumerator.Current : defaultValue;
		}

		public static IEnumerable<TResult> FindPairs<T1, T2, TResult>(
			this IEnumerable<T1> source,
			IEnumerable<T2> enumerable,
			System.Func<T1, T2, (TResult, bool)> pairingFunction
			) {
			// The second sequence is copied into a list once, so that matched candidates can be
			// removed. Each source item pairs with at most one candidate, and each candidate is
			// used at most once. For example, source 1, 1 with candidate 1 under equality yields
			// one pair.
			var list = enumerable.ToList();
			foreach(T1 t1 in source) {
				for(int i = 0; i < list.Count; i++) {
					T2 t2 = list[i];
					var (result, pairFound) = pairingFunction(t1, t2);
					if(pairFound) {
						yield return result;
						// Breaking right after RemoveAt is required: going on with the loop would
						// skip the element that shifted into index i.
						list.RemoveAt(i);
						break;
					}
				}
			}
		}

		public static bool None<T>(this IEnumerable<T> source) => !source.Any();

		public static bool None<T>(this IEnumerable<T> source, System.Func<T, bool> predicate) => !source.Any(predicate);

		public static T? MostCommonValueBy<T, TKey>(this IEnumerable<T> enumerable, System.Func<T, TKey> keySelector) {
			// Without this check, an empty input would reach First with no groups and throw.
			if(enumerable.None())
				return default(T);

			// OrderByDescending is stable, so on a tie the group whose key appeared first wins,
			// and that group's first element is returned. For example, a, b, b, a by identity
			// returns a.
			return enumerable
				.GroupBy(keySelector)
				.OrderByDescending(group => group.Count())
				.First()
				.FirstOrDefault();
		}

		/// <summary>
		/// Each repeated key is yielded once, in the order it first appears.
		/// </summary>
		public static IEnumerable<TKey> DuplicatesBy<T, TKey>(this IEnumerable<T> enumerable, System.Func<T, TKey> keySelector) =>
			enumerable
			.GroupBy(keySelector)
			.Where(group => group.Count() > 1)
			.Select(group => group.Key);

		public static IEnumerable<T> Append1<T>(this IEnumerable<T> collection, T item) => collection.Append(item);
		public static IEnumerable<T> Prepend1<T>(this IEnumerable<T> collection, T item) => collection.Prepend(item);

		public static (T min, T max) MinAndMax<T>(this IEnumerable<T> collection) where T : System.IComparable<T> {
			using var enumerator = collection.GetEnumerator();
			// With an empty input the result is (default, default), for example (0, 0) for int.
			if(!enumerator.MoveNext())
				return (default, default);

			var min = enumerator.Current;
			var max = enumerator.Current;

			while(enumerator.MoveNext()) {
				var element = enumerator.Current;
				// Using else-if is valid because min never exceeds max, so an element below min
				// cannot also be above max. On ties, the earlier element is kept.
				if(element.CompareTo(min) < 0) {
					min = enumerator.Current;
				} else if(element.CompareTo(max) > 0) {
					max = enumerator.Current;
				}
			}

			return (min, max);
		}
		/// <summary>
		/// Swapping an index with itself leaves the array unchanged, and out-of-range indices throw
		/// from the array access.
		/// </summary>
		public static void Swap<T>(this T[] array, int index0, int index1) {
			var temp = array[index0];
			array[index0] = array[index1];
			array[index1] = temp;
		}
	}
}
