namespace ZALVOTRA
{
    /// <summary>
    /// Injectors enabled by the licence (file rm.lgk3); an empty text is a free slot.
    /// </summary>
    public class InjectorList
    {
        public string inj1 = "", inj2 = "", inj3 = "", inj4 = "", inj5 = "", inj6 = "", inj7 = "", inj8 = "", inj9 = "", inj10 = "";
    }
}
