// Program.cs imports FormatCheckLibrary and SearchChibanForm.cs imports CF2KMapView, namespaces that
// hold no class (the check log and the map view control are in FormatChecker). A namespace without
// types is visible only in the assembly that declares it, so the program declares both.
namespace FormatCheckLibrary
{
}

namespace CF2KMapView
{
}
