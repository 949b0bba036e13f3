namespace InventoryWin
{
    /// <summary>Choice of one of the user's stores: the common store lookup under the inventory module's name.</summary>
    public class FormLookUpInv : DORSANEX.CommonLibrary.FormInvLookup
    {
        /// <param name="MultiSelect">more than one store may be chosen (the lookup gives back one)</param>
        public FormLookUpInv(bool MultiSelect) { }
    }
}
