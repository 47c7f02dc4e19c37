/*
 * Typed accessors for the player's row: money, current map name and current car, each stored by
 * field name.
 */
namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        public int money
        {
            get { return GetInt("money"); }
            set { SetInt("money", value); }
        }

        public string nowScene
        {
            // Holds a map name as a string.
            get { return GetString("nowScene"); }
            set { SetString("nowScene", value); }
        }

        public string nowcar
        {
            get { return GetString("nowcar"); }
            set { SetString("nowcar", value); }
        }
    }
}
