/*
 * Typed accessors for a car's data row. Each property reads and writes its field by name through
 * IGDEData.
 */
namespace GameDataEditor
{
    public class GDECarData : IGDEData
    {
        public int money
        {
            get { return GetInt("money"); }
            set { SetInt("money", value); }
        }

        public bool isunlcok
        {
            // The key string must match the stored field name exactly, spelling included.
            get { return GetBool("isunlcok"); }
            set { SetBool("isunlcok", value); }
        }

        public int nowLevel
        {
            get { return GetInt("nowLevel"); }
            set { SetInt("nowLevel", value); }
        }

        public int upDateMoney
        {
            // upDateMoney is a separate field from money.
            get { return GetInt("upDateMoney"); }
            set { SetInt("upDateMoney", value); }
        }
    }
}
