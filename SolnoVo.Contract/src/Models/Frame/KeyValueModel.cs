/*
 * Two key/value pair classes. One holds strings only. The other is generic and has a constructor
 * that sets both parts at once.
 */
namespace SolnoVo.Contract.Models.Frame
{
    public class KeyValueModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class KeyValueModel<TKey, TValue>
    {
        public KeyValueModel() { }
        public KeyValueModel(TKey key, TValue value)
        {
            this.Key = key;
            this.Value = value;
        }

        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
