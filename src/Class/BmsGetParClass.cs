/*
 * Holds one named parameter as two strings plus a flag. Each property only reads or writes its
 * backing field with no checks, so null or empty names and values are kept as given.
 */
namespace BradaVex.Class
{
    //用来建立添加到默认项
    public class BmsGetParClass
    {
        //数据参数名称
        private string _Name;
        //数据参数值
        private string _Value;
        //IsEnable = false表示使能开启后选择的当前类型，否则为读取的对应配置值
        private bool _IsEnable;
        //构建函数赋值
        public BmsGetParClass(string Name, string Value, bool IsEnable = true)
        {
            // The constructor assigns through the setters, which only store the value, so the
            // result equals setting the fields. IsEnable is true unless the caller passes false.
            this.Name = Name;
            this.Value = Value;
            this.IsEnable = IsEnable;
        }
        ///<summary>数据的名称</summary> 
        public string Name
        {
            set
            {
                _Name = value;
            }
            get
            {
                return _Name;
            }
        }

        ///<summary>数据的值</summary> 
        public string Value
        {
            set
            {
                _Value = value;
            }
            get
            {
                return _Value;
            }
        }
        ///<summary>IsEnable = false表示使能开启后选择的当前类型，否则为读取的对应配置值</summary> 
        public bool IsEnable
        {
            set
            {
                _IsEnable = value;
            }
            get
            {
                return _IsEnable;
            }
        }
    }
}
