using System.Runtime.InteropServices;

namespace JaldeMex.SRP.ExcelWrapper
{
    public abstract class WrapperBase
    {
        protected internal bool IsDisposed { get; set; }

        protected WrapperBase()
        {
            
        }

        /// <summary>
        /// Drops every reference this wrapper holds on the COM object by releasing until the count
        /// reaches zero; null is ignored and failures rethrow unchanged.
        /// </summary>
        protected static void ReleaseObject(object instanceToDispose)
        {
            
            try
            {
                if (instanceToDispose==null)
                {
                    return;
                }

                while(Marshal.ReleaseComObject(instanceToDispose)!=0)
                {
                    
                }
                
            }
            catch 
            {
                throw;    
            }
            
        }
    }
}
