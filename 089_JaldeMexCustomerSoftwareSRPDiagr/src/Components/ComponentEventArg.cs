using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Base event data that carries the component a diagram event concerns.
    /// </summary>
    public class ComponentEventArg : EventArgs
    {
        #region Declarations

        private BaseComponent baseComponent;

        #endregion

        #region Constructeurs

        public ComponentEventArg(BaseComponent baseComponent)
        {
            this.baseComponent = baseComponent;
        }

        #endregion

        #region Properties

        public BaseComponent Component
        {
            get { return baseComponent; }
        }

        #endregion
    }
}
