// MapCtrl.cs imports CLI, and SearchChibanForm.cs (002) imports CF2KMapView: the map view control
// declares both namespaces. Its classes stay in FormatChecker.
namespace CLI
{
}

namespace CF2KMapView
{
}
