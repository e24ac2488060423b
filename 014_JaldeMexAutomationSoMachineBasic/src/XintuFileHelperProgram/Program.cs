namespace JaldeMex.Automation.SoMachineBasic.XintuFileHelperProgram
{
    class Program
    {
        static int Main(string[] args)
        {
            // Null means no Xintu authorization was found; true or false is passed on to the file
            // check.
            bool? isXintuAllowed = CatalogueService.IsXintuAllowed();

            if (isXintuAllowed.HasValue)
            {
                if (!Catalog.BusinessCatalog.XintuFilesHelper.CheckXintuFiles(isXintuAllowed.Value))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }                
            }
            else
            {
                // Reported when no authorization could be read at all, before any file validation
                // runs.
                return -2;
            }
        }
    }
}
