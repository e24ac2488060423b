using System;
using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Mutable struct held in an array; update it through nodes[i] so changes reach the stored
	/// element, not a copy.
	/// </summary>
	internal struct DependencyNode : IEnumerable<int>
    {
		private IPersistentData data;

		private int index;
		private bool isWeak;
		private bool readOnly;

		private int remainingDependencies;

		private int[] ancestorIndices;
		private int ancestorCount;

		private NodeLabel label;

		private int previous;
		private int next;

		private class AncestorEnumerator : IEnumerator<int>
        {
			/// <summary>
			/// Shares the node's array without copying; appending ancestors during enumeration
			/// leaves count unchanged, so new items are missed.
			/// </summary>
			private readonly int[] ancestors;
			private readonly int count;

			private int current;

			public AncestorEnumerator(int[] ancestors, int count)
			{
				this.ancestors = ancestors;
				this.count = ancestors == null ? 0 : count;
				current = -1;
			}
			public void Reset() => current = -1;

			public int Current
			{
				get
				{
					if (current < 0 || current >= count)
					{
						throw new InvalidOperationException();
					}
					return ancestors[current];
				}
			}

			object IEnumerator.Current => Current;

			public bool MoveNext()
			{
				// Calling MoveNext again after it returned false throws instead of returning
				// false.
				if (current >= count)
				{
					throw new InvalidOperationException();
				}
				current++;
				return current < count;
			}

            public void Dispose() => Reset();
        }

        public void Init(IPersistentData data, int index, int dependencyCount)
		{
			this.data = data;
			this.index = index;
			this.isWeak = false;
			// Count includes null references; the graph decrements those right after Init.
			this.remainingDependencies = dependencyCount;
		}

		public void InitWeak(int index)
        {
			this.data = null;
			this.index = index;
			this.isWeak = true;
			this.remainingDependencies = 0;
        }

		public bool IsEmpty => !isWeak && data == null;

		public IPersistentData Data => data;

		public int RemainingDependencyCount => remainingDependencies;

		public NodeLabel Label { get => label; set => label = value; }

		public int Previous { get => previous; set => previous = value; }

		public int Next { get => next; set => next = value; }

		public int DecrementDependencyCount()
		{
			// Can go below zero; callers compare with <= 0.
			remainingDependencies--;
            return remainingDependencies;
		}

		/// <summary>
		/// Growth: 4 to 8, 8 to 16, 16 to 24, then steps of 16 and above 64 steps of 64.
		/// </summary>
		private static int GetNewArraySize(int current)
        {
			if (current < 0)
			{
				return 4;
			}
			else if (current < 8)
			{
				return current + 4;
			}
			else if (current < 32)
			{
				return current + 8;
			}
			else if (current < 64)
			{
				return current + 16;
			}
			else
			{
				return current + 64;
			}
        }

		/// <summary>
		/// First allocation is 4 slots; after that growth follows GetNewArraySize.
		/// </summary>
		public void Add(int ancestorIndex)
        {
			if (ancestorIndices == null || ancestorIndices.Length == ancestorCount)
            {
				if (ancestorIndices == null)
                {
					ancestorIndices = new int[4];
                }
				else
                {
					int[] newArray = new int[GetNewArraySize(ancestorCount)];
					Array.Copy(ancestorIndices, 0, newArray, 0, ancestorIndices.Length);
					ancestorIndices = newArray;
				}
            }
			ancestorIndices[ancestorCount++] = ancestorIndex;
        }

		public void Lock()
        {
			if (readOnly)
            {
				return;
            }
			readOnly = true;
        }

		public IEnumerator<int> GetEnumerator() => new AncestorEnumerator(ancestorIndices, ancestorCount);

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
