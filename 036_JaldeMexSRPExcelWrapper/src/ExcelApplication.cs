using System;
using System.Globalization;
using System.Reflection;

namespace JaldeMex.SRP.ExcelWrapper
{
    public class ExcelApplication:WrapperBase, IDisposable
    {
        private  object __application;

        internal object COMObject
        {
            get { return __application; }
        }

        internal object COMWorkBooks
        {
            get
            {
                return __application.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, __application,
                                                    null, CultureInfo.GetCultureInfo("en-US"));
            }
        }

        public ExcelApplication()
        {
            // Binds late through the ProgID, so the code needs no interop assembly but fails at
            // runtime when Excel is not registered.
            Type applicationType = Type.GetTypeFromProgID("Excel.Application");
            __application =Activator.CreateInstance(applicationType);
            // Starts hidden with alerts off, so prompts such as overwrite confirmations cannot
            // block an unattended export.
            __application.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __application,
                                          new object[] {false}, CultureInfo.GetCultureInfo("en-US"));
            __application.GetType().InvokeMember("DisplayAlerts", BindingFlags.SetProperty, null, __application,
                              new object[] { false }, CultureInfo.GetCultureInfo("en-US"));

        }

        /// <summary>
        /// Runs the parameterless constructor first, then overrides its hidden default with the
        /// requested visibility.
        /// </summary>
        public ExcelApplication(bool visible):this()
        {
            __application.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __application,
                              new object[] { visible }, CultureInfo.GetCultureInfo("en-US"));
        }

        public void Close()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(),"Object has been disposed");
            }
            // UserControl is set to true before Quit, so the process is closed as if a user held
            // it.
            __application.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, __application,
                                                 new object[] { true }, CultureInfo.GetCultureInfo("en-US"));
            __application.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, __application, null, CultureInfo.GetCultureInfo("en-US"));
        }

        ~ExcelApplication()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose releases the COM objects; the finalizer path only marks the
        /// wrapper disposed.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            
                if (!IsDisposed)
                {
                    try
                    {
                        if (isDisposing)
                        {
                            // free managed ressources
                            ReleaseObject(COMWorkBooks);
                            ReleaseObject(__application);
                            __application=null;
                        }
                    }
                    catch (Exception)
                    {
                        // The flag stays false on failure, so a later Dispose call tries the
                        // release again.
                        IsDisposed = false;
                        throw;
                    }

                    IsDisposed = true;
                }
            
        }
    }
}
