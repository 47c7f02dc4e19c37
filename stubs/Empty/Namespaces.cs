// Stand-in for the Yuzu, EasyTouch (HedgehogTeam.EasyTouch) and BaseData plug-in namespaces, which the scripts import but use nothing from.
namespace Yuzu
{
    internal class Placeholder
    {
    }
}

namespace HedgehogTeam.EasyTouch
{
    internal class Placeholder
    {
    }
}

namespace BaseData
{
    internal class Placeholder
    {
    }
}
