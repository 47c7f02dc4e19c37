// Stand-in for the PromotSystem cross-promotion plug-in, plain: no promotion list ever loads here.
namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static PromotSystemManagers _instance;

        public bool hasLoadPromotGameList
        {
            get { return false; }
        }

        public static PromotSystemManagers Instance()
        {
            return _instance ?? (_instance = new PromotSystemManagers());
        }
    }
}
