
namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
  /// <summary>
  /// The clipboard mode tells whether a paste copies the elements or moves the cut ones.
  /// </summary>
  enum GUIDiagramClipboardStates
  {
    None,

    Copying,

    Cutting,
  }
}
