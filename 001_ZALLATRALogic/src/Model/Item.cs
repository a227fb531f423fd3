namespace ZALLATRA.Data.Model.Items
{
    /// <summary>
    /// Base of the items the views list: products and their quantities.
    /// </summary>
    public abstract class Item
    {
    }
}
