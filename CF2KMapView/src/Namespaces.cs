// MapCtrl.cs imports CLI, a namespace that nothing else declares; the control's classes stay in
// FormatChecker.
namespace CLI
{
}
