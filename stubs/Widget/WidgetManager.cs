// Stand-in for the eeGames Widget plug-in, plain: the widget manager's parent for new widgets.
using UnityEngine;

namespace eeGames.Widget
{
    public class WidgetManager : MonoBehaviour
    {
        public Transform m_parent;
    }
}
