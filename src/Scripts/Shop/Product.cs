// A real-money gold pack as the SDK sells it (built from a StoreGoldData row)
public class Product
{
    public string productId;
    public float price;
    public string productName;
    public string productDesc;
}
