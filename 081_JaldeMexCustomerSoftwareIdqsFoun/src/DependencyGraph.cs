using System;
using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Class that keeps track of the links between linked serializable items, and allows to traverse
	/// them in order to locate all the reachable items.
	/// </summary>
	internal class DependencyGraph : ICloneable, IPersistentDataGraph
	{
		private readonly IDictionary idToIndex = new Hashtable();
		private readonly IGraphVisitor visitor;

		private DependencyNode[] nodes;
		private int nodeCount;

		/// <summary>
		/// Head and tail of the visited list, in the order items were handed to the visitor.
		/// </summary>
		private int firstVisited = -1;
		private int lastVisited = -1;

		private int firstSinkIndex = -1;
		private int lastSinkIndex = -1;

		private int firstNonSinkIndex = -1;
		private int lastNonSinkIndex = -1;

		/// <summary>
		/// Non-sink with the most remaining dependencies seen since the last pass; used to break
		/// progress when no sink is left.
		/// </summary>
		private int nonSinkCandidateIndex = -1;
		private int nonSinkDependencyMax = -1;

        private int visitedCount = 0;

		private bool readOnly = false;

		// 0 if visit was not started
		// 1 if visit is in progress
		private int status = 0;

		private List<long> weakReferences;

        public DependencyGraph()
        {
			weakReferences = new List<long>();
        }

		/// <summary>
		/// Visiting works on a copy so the shared graph's lists and counters are never changed; the
		/// node array is cloned but idToIndex is shared.
		/// </summary>
		private DependencyGraph(DependencyGraph graph, IGraphVisitor visitor) : this(graph)
        {
			this.visitor = visitor;
			InitVisitable();
        }

		private DependencyGraph(DependencyGraph graph)
        {
			this.idToIndex = graph.idToIndex;
			this.nodes = (graph.nodes == null ? null : (DependencyNode[])graph.nodes.Clone());
			this.nodeCount = graph.nodeCount;

			this.firstVisited = graph.firstVisited;
			this.lastVisited = graph.lastVisited;

			this.firstSinkIndex = graph.firstSinkIndex;
			this.lastSinkIndex = graph.lastSinkIndex;

			this.firstNonSinkIndex = graph.firstNonSinkIndex;
			this.lastNonSinkIndex = graph.lastNonSinkIndex;

			this.nonSinkCandidateIndex = graph.nonSinkCandidateIndex;
			this.nonSinkDependencyMax = graph.nonSinkDependencyMax;

			// Copies are always read-only, so Clone on a copy is allowed and a copy cannot be
			// added to.
			this.readOnly = true;
			this.weakReferences = new List<long>(graph.weakReferences);
        }

		public int Count => idToIndex.Count;

		/// <summary>
		/// Only a locked graph with no visit running may be cloned.
		/// </summary>
		public object Clone()
		{
			lock (this)
			{
				if (!readOnly || status > 0)
				{
					throw new InvalidOperationException();
				}
			}
			return new DependencyGraph(this);
		}

		/// <summary>
		/// Recounts incoming edges from the ancestor lists and compares them with each node's
		/// remaining count; a mismatch means Add calls left the graph inconsistent.
		/// </summary>
		public bool CheckDependencies()
		{
			int[] dependencies = new int[nodeCount];
			for (int i = 0; i < nodeCount; i++)
			{
				foreach (int j in nodes[i])
				{
					dependencies[j]++;
				}
			}
			bool ok = true;
			for (int i = 0; i < nodeCount; i++)
			{
				ok &= nodes[i].RemainingDependencyCount == dependencies[i];
			}
			return ok;
		}

		/// <summary>
		/// A node is empty when it was only referenced, never added as data or as a weak reference.
		/// </summary>
		public bool CheckCompleteness()
        {
			for (int i = 0; i < nodeCount; i++)
            {
				if (nodes[i].IsEmpty)
				{
					return false;
				}
			}
			return true;
        }

		public void Lock(bool checkCompleteness)
        {
			if (!readOnly)
            {
				if (checkCompleteness)
                {
					if (!(CheckCompleteness()))
                    {
						throw new InvalidOperationException();
                    }
                }
				// Second check inside the lock lets two concurrent callers race without both
				// locking the nodes.
				lock (this)
                {
					if (readOnly)
                    {
						return;
                    }
					readOnly = true;
                }
				for (int i = 0; i < nodeCount; i++)
                {
					nodes[i].Lock();
                }
            }
        }

        /// <summary>
        /// A weak reference gets a node with no data and no dependencies; the id list lets the
        /// visit count it as complete without visiting it.
        /// </summary>
        public void Add(long weakReference)
        {
			int index = GetIndex(weakReference);
			nodes[index].InitWeak(index);
			if (!weakReferences.Contains(weakReference))
            {
				weakReferences.Add(weakReference);
            }
        }

        public void Add(IPersistentData data)
		{
			int index = GetIndex(data.Id);
			long[] references = data.GetReferences();
			// Dependency count starts at the number of references; null ids (0) are subtracted
			// below since they need nothing rebuilt first.
			nodes[index].Init(data, index, references.Length);
			foreach (long i in references)
			{
				if (i == 0L)
				{
					nodes[index].DecrementDependencyCount();
				}
				else
				{
					int referenceIndex = GetIndex(i);
					// Edges are stored reversed: the referenced node records who references it, so
					// visiting it can release those ancestors.
					nodes[referenceIndex].Add(index);
				}
			}
			// Items with references go to the non-sink list, others straight to the sink list,
			// ready to visit first.
			if (references.Length > 0)
            {
				if (firstNonSinkIndex < 0)
				{
					firstNonSinkIndex = index;
				}
				if (lastNonSinkIndex >= 0)
				{
					nodes[lastNonSinkIndex].Next = index;
				}
				nodes[index].Previous = lastNonSinkIndex;
				nodes[index].Next = -1;
				nodes[index].Label = NodeLabel.Undefined;
				lastNonSinkIndex = index;
			}
			else
            {
				if (lastSinkIndex < 0)
                {
					firstSinkIndex = index;
                }
				else
                {
					nodes[lastSinkIndex].Next = index;
				}
				nodes[index].Label = NodeLabel.Sink;
				lastSinkIndex = index;
            }
		}

		private int GetIndex(long dataId)
        {
			int index;
			if (idToIndex.Contains(dataId))
            {
				index = (int)idToIndex[dataId];
			}
			else
            {
				// Grows by half: 32 slots, then 48, 72 and so on; DependencyNode is a struct, so
				// Array.Copy moves whole nodes.
				if (nodes == null || nodes.Length <= nodeCount)
                {
					DependencyNode[] newNodes = new DependencyNode[
						nodeCount == 0 ? 32 : (int)(nodeCount * 1.5f)
					];
					if (nodes != null)
                    {
						Array.Copy(nodes, 0, newNodes, 0, nodeCount);
                    }
					nodes = newNodes;
                }
				index = nodeCount++;
				// New slots are zeroed structs, so links are set to -1 here to mean not in any
				// list.
				nodes[index].Next = -1;
				nodes[index].Previous = -1;
				idToIndex.Add(dataId, index);
            }
			return index;
        }

		public bool Visit(IGraphVisitor visitor)
        {
			if (visitor == null)
			{
				throw new ArgumentNullException(nameof(visitor));
			}
			DependencyGraph graph = new DependencyGraph(this, visitor);
			return graph.StartVisit();
        }

		private void InitVisitable()
        {
			RemoveBlockingNonSinks();
        }

		/// <summary>
		/// Maps each unvisited referenced item to the unvisited items that reference it, for
		/// reporting what the visit could not reach.
		/// </summary>
		private IDictionary<IPersistentData, IList<IPersistentData>> GetUnreachedDataItems()
        {
			IDictionary<int, IList<int>> indexMap = new Dictionary<int, IList<int>>(nodeCount - visitedCount);
			for (int i = 0; i < nodeCount; i++)
			{
				if (nodes[i].Label != NodeLabel.Visited)
				{
					foreach (int p in nodes[i])
					{
						if (nodes[p].Label != NodeLabel.Visited)
						{
							if (!(indexMap.TryGetValue(p, out IList<int> names)))
							{
								names = new List<int>();
								indexMap.Add(p, names);
							}
							names.Add(i);
						}
					}
				}
			}
			IDictionary<IPersistentData, IList<IPersistentData>> unreachedItems =
				new Dictionary<IPersistentData, IList<IPersistentData>>(indexMap.Count);
			foreach (KeyValuePair<int, IList<int>> pair in indexMap)
            {
				List<IPersistentData> items = new List<IPersistentData>(pair.Value.Count);
				unreachedItems.Add(nodes[pair.Key].Data, items.AsReadOnly());
				foreach (int i in pair.Value)
                {
					items.Add(nodes[i].Data);
                }
            }
			return unreachedItems;
        }

		/// <summary>
		/// Performs a depth-first visit of the nodes of the graph. 
		/// For each visited item, the visitor's Visit method is called, so that the item itself
		/// and possibly related information is extracted.
		/// </summary>
		/// <returns>true if visit was successful</returns>
		private bool StartVisit()
		{
			bool done = false;
			bool successful = false;
			if (status > 0)
			{
				throw new InvalidOperationException();
			}
			lock (this)
			{
				if (status > 0)
				{
					throw new InvalidOperationException();
				}
				status = 1;
			}
			while (!done)
			{

				// Visiting a sink may turn ancestors into sinks appended to the same list, so this
				// loop drains cascades in one pass.
				int index = firstSinkIndex;
				while (index >= 0)
				{
					index = Visit(index);
				}
				// With no sinks left, a non-sink is forced through to break cycles, preferring the
				// candidate with most remaining dependencies.
				index = nonSinkCandidateIndex;
				nonSinkCandidateIndex = -1;
				nonSinkDependencyMax = 0;
				firstSinkIndex = -1;
				lastSinkIndex = -1;
				if (index < 0)
				{
					index = firstNonSinkIndex;
				}
				if (index < 0)
				{
					// Weak references are never visited but still occupy nodes, so they count
					// towards completion.
					if (nodeCount == visitedCount + weakReferences.Count)
					{
						successful = true;
					}
					else
                    {
						foreach (KeyValuePair<IPersistentData, IList<IPersistentData>> pair in GetUnreachedDataItems())
                        {
							foreach (IPersistentData data in pair.Value)
                            {
                            }
                        }
					}
					done = true;
				}
				else
				{
					Visit(index);
				}
			}
			return successful;
		}

		/// <summary>
		/// Non-sinks the visitor flags as required are taken out of the candidate list so they are
		/// never forced through to break cycles.
		/// </summary>
		private void RemoveBlockingNonSinks()
        {
			int index = firstNonSinkIndex;
			int count = 0;
			while (index >= 0)
			{
				bool required = visitor.IsSinkRequired(nodes[index].Data);
				if (required)
				{
					nodes[index].Label = NodeLabel.BlockingNonSink;
					index = RemoveNonSink(index, -1, -1);
					count++;
				}
				else
				{
					nodes[index].Label = NodeLabel.NonSink;
					index = nodes[index].Next;
				}
			}
        }

		/// <summary>
		/// Unlinks a node from the non-sink list, relinks it with the given neighbours and returns
		/// its old successor so callers can keep iterating.
		/// </summary>
		private int RemoveNonSink(int index, int previousIndex, int nextIndex)
		{
			int prevIndex = nodes[index].Previous;
			int nxtIndex = nodes[index].Next;
			if (prevIndex < 0)
			{
				firstNonSinkIndex = nxtIndex;
			}
			else
			{
				nodes[prevIndex].Next = nxtIndex;
			}
			if (nxtIndex < 0)
			{
				lastNonSinkIndex = prevIndex;
			}
			else
			{
				nodes[nxtIndex].Previous = prevIndex;
			}
			nodes[index].Previous = previousIndex;
			nodes[index].Next = nextIndex;
			if (nonSinkCandidateIndex == index)
			{
				nonSinkCandidateIndex = -1;
				nonSinkDependencyMax = 0;
			}
			return nxtIndex;
		}

		/// <summary>
		/// Appends a node whose dependencies are all resolved to the sink list, first unlinking it
		/// from the non-sink list if there.
		/// </summary>
		private void AddSink(int index)
        {
			if (nodes[index].Label == NodeLabel.NonSink)
			{
				RemoveNonSink(index, -1, -1);
			}
			else
			{
				nodes[index].Previous = -1;
			}
			if (lastSinkIndex < 0)
            {
				firstSinkIndex = index;
            }
			else
			{
				nodes[lastSinkIndex].Next = index;
			}
			lastSinkIndex = index;
			nodes[index].Label = NodeLabel.Sink;
        }

		/// <summary>
		/// Returns the node's old Next before relinking it into the visited list, so sink iteration
		/// can continue from there.
		/// </summary>
		private int AddVisited(int index)
		{
			int next;
			if (nodes[index].Label == NodeLabel.NonSink)
			{
				next = RemoveNonSink(index, lastVisited, -1);
			}
			else
			{
				next = nodes[index].Next;
				nodes[index].Next = -1;
				nodes[index].Previous = lastVisited;
			}
			if (lastVisited < 0)
			{
				firstVisited = index;
			}
			else
			{
				nodes[lastVisited].Next = index;
			}
			lastVisited = index;
			nodes[index].Label = NodeLabel.Visited;
				return next;
		}

		private void CheckAncestors(int visitedIndex)
        {
			// A struct node is boxed here, so this is never null; a node with no ancestors yields
			// an empty enumeration.
			IEnumerable list = nodes[visitedIndex];
			if (list == null)
            {
				return;
            }
			foreach (int attribPtrIndex in list)
			{
				int attribPtrResidualDepCount = nodes[attribPtrIndex].DecrementDependencyCount();
				// A self reference is decremented but never promotes the node itself.
				if (attribPtrIndex != visitedIndex)
				{
					NodeLabel label = nodes[attribPtrIndex].Label;
					if (attribPtrResidualDepCount <= 0)
					{
						if (label != NodeLabel.Sink && label != NodeLabel.Visited)
						{
							AddSink(attribPtrIndex);
						}
					}
					else
					{
						// Tracks the most-blocked non-sink as the next forced candidate.
						if (attribPtrResidualDepCount > nonSinkDependencyMax
							&& label == NodeLabel.NonSink)
						{
							nonSinkCandidateIndex = attribPtrIndex;
							nonSinkDependencyMax = attribPtrResidualDepCount;
						}
					}
				}
			}
		}

		/// <summary>
		/// Ancestors are released before the node is relinked, because AddVisited overwrites Next.
		/// </summary>
		private int Visit(int index)
        {
			CheckAncestors(index);
			int next = AddVisited(index);
			visitor.Visit(nodes[index].Data);
			visitedCount++;
			return next;
        }
    }
}
