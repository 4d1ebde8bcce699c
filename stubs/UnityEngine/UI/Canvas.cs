// Stand-in for the Unity engine (UnityEngine): Canvas, which remembers its camera and sorting order.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
