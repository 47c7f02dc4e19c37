/*
 * Typed accessors for an item row, each read and written by field name through IGDEData.
 */
namespace GameDataEditor
{
    public class GDEItemData : IGDEData
    {
        public int money
        {
            get { return GetInt("money"); }
            set { SetInt("money", value); }
        }

        public bool isunlcok
        {
            get { return GetBool("isunlcok"); }
            set { SetBool("isunlcok", value); }
        }

        public string resouce
        {
            // The key must match the stored field name exactly.
            get { return GetString("resouce"); }
            set { SetString("resouce", value); }
        }
    }
}
