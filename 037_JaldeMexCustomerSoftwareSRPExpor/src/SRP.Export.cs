using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.Export
{
    //Delegates to get the sizes and positions of SRP annotations from graph
    public delegate void AnnotationInfoDelegate(System.Guid guid, ref float posX, ref float posY, ref float width, ref float height, ref string annotationText);

    //Deledages to get the positions of SRP links from graph
    public delegate void LinkInfoDelegate(System.Guid guid, ref List<float> posX, ref List<float> posY);

    //For SRP -> taking orientation in account
    public enum OrientationTypes
    {
        /// <summary>
        /// Vertical is first, so it has value 0 and is what an unset OrientationTypes field holds
        /// by default.
        /// </summary>
        Vertical,
        /// <summary>
        /// Reordering these members changes their underlying integer values.
        /// </summary>
        HorizontalLeft,
        HorizontalRight,
    }
}
