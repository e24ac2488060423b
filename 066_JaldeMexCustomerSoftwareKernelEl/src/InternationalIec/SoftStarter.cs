namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    
    [System.Serializable]
    public class SoftStarter : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SoftStarter
    {
			
		protected internal SoftStarter(): base() { } 
			
        /// <summary>
        /// Empty on purpose: this variant has no coherence modes, so every mode string is accepted
        /// and changes nothing.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode) 
		{ 
			return;
		}
	
    }
}
