namespace CloudPublish.Model
{
    /// <summary>
    /// 订单
    /// </summary>
    public class Order
    {
        public string Id { get; set; }
    }
}
