using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// This class defines the builder behavior. Interfaces are implemented by a concrete object that:
	/// - read from a XML file, or write XML encoding of an output; 
	/// - etc.
	/// </summary>
	public class InputDocument : PersistentDocument
	{
		/// <summary>
		/// Add a data in the list.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="isRoot">Set if reader data set</param>
		public void AddData(IPersistentData data, bool isRoot)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			// Unlike the base AddData, a null item is rejected here and a duplicate id fails
			// before anything is added.
			if (Contains(data.Id))
			{
				throw new ArgumentException(NonLocalizedResources.IdentiferNotUnique);
			}

			AddData(data);
			if (isRoot)
			{
				MarkAsRoot(data.Id);
			}
		}


		public override void Seal()
		{
			// An input document needs a complete graph, so a missing dependency makes sealing
			// fail.
			Seal(true);
		}
	}
}
