using System;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
  public interface IAnnotationInfoProvider
  {
    /// <summary>
    /// The position, size and text of the annotation with the given guid are returned through the
    /// ref parameters.
    /// </summary>
    void AnnotationInfo(Guid guid, ref float posX, ref float posY, ref float width, ref float height, ref string annotationText);
  }
}
