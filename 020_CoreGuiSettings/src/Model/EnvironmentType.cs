/*
 * Two-valued enum where Demo, the zero value, is the default.
 */
namespace Core.GuiSettings.Model;

public enum EnvironmentType
{
    Demo,
    Live,
}
