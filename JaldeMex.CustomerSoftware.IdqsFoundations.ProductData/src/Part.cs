using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductData
{
    /// <summary>
    /// A catalogue part with its characteristics, in groups.
    /// </summary>
    public class Part
    {
        private readonly PartId id;
        private readonly IGlobalObject<string> name;
        private readonly List<CharacteristicGroup> characteristicGroups = new List<CharacteristicGroup>();

        public Part(PartId id, IGlobalObject<string> name)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            this.id = id;
            this.name = name;
        }

        public PartId Id
        {
            get { return id; }
        }

        public IGlobalObject<string> Name
        {
            get { return name; }
        }

        public IList<CharacteristicGroup> CharacteristicGroups
        {
            get { return characteristicGroups; }
        }
    }
}
