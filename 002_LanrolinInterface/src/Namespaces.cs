// SettingsControls/SettingsiTax.Models.cs imports this namespace; it holds no types of its own.
namespace Lanrolin.Core.Interfaces
{
}
