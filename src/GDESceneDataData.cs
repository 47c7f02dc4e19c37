namespace GameDataEditor
{
    // A map row; the map's name is its Key.
    public class GDESceneDataData : IGDEData
    {
    }
}
