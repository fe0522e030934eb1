// Stand-in for the collections of the outside libraries: only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace BaseLib.Data {
	/// <summary>
	/// A hash set that may be used from several threads. Enumeration runs over a snapshot, so the
	/// set may be changed while it is being enumerated.
	/// </summary>
	[Serializable]
	public class ThreadSafeHashSet<T> : ISet<T> {
		private readonly HashSet<T> set = new HashSet<T>();

		public int Count {
			get {
				lock (set) {
					return set.Count;
				}
			}
		}

		public bool IsReadOnly => false;

		public bool Add(T item) {
			lock (set) {
				return set.Add(item);
			}
		}

		void ICollection<T>.Add(T item) {
			Add(item);
		}

		public bool Remove(T item) {
			lock (set) {
				return set.Remove(item);
			}
		}

		public void Clear() {
			lock (set) {
				set.Clear();
			}
		}

		public bool Contains(T item) {
			lock (set) {
				return set.Contains(item);
			}
		}

		public void CopyTo(T[] array, int arrayIndex) {
			lock (set) {
				set.CopyTo(array, arrayIndex);
			}
		}

		private T[] Snapshot() {
			lock (set) {
				T[] result = new T[set.Count];
				set.CopyTo(result);
				return result;
			}
		}

		public IEnumerator<T> GetEnumerator() {
			return ((IEnumerable<T>)Snapshot()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public void UnionWith(IEnumerable<T> other) {
			lock (set) {
				set.UnionWith(other);
			}
		}

		public void IntersectWith(IEnumerable<T> other) {
			lock (set) {
				set.IntersectWith(other);
			}
		}

		public void ExceptWith(IEnumerable<T> other) {
			lock (set) {
				set.ExceptWith(other);
			}
		}

		public void SymmetricExceptWith(IEnumerable<T> other) {
			lock (set) {
				set.SymmetricExceptWith(other);
			}
		}

		public bool IsSubsetOf(IEnumerable<T> other) {
			lock (set) {
				return set.IsSubsetOf(other);
			}
		}

		public bool IsSupersetOf(IEnumerable<T> other) {
			lock (set) {
				return set.IsSupersetOf(other);
			}
		}

		public bool IsProperSupersetOf(IEnumerable<T> other) {
			lock (set) {
				return set.IsProperSupersetOf(other);
			}
		}

		public bool IsProperSubsetOf(IEnumerable<T> other) {
			lock (set) {
				return set.IsProperSubsetOf(other);
			}
		}

		public bool Overlaps(IEnumerable<T> other) {
			lock (set) {
				return set.Overlaps(other);
			}
		}

		public bool SetEquals(IEnumerable<T> other) {
			lock (set) {
				return set.SetEquals(other);
			}
		}
	}
}
