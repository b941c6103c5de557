/*
 * Holds plain data records with no behavior of their own: a pair of Chinese and English strings,
 * and a parameter description with id, names, value, units, offset, limits, combo-box items, type
 * and a read-only flag. Every property is a direct get/set over its backing field with no
 * validation, so nothing keeps Value between MinValue and MaxValue when it is set.
 */
using System;
using System.Collections.Generic;
using log4net.Core;

namespace BradaVex.Class
{
    /// <summary>
    /// 语言数据类
    /// </summary>
    public class LanguageDataBase
    {
        private string _Chinese;
        public string Chinese
        {
            get { return _Chinese; }
            set { _Chinese = value; }
        }

        
        private string _English;
        public string English
        {
            get { return _English; }
            set { _English = value; }
        }
    }
    
    /// <summary>
    /// 参数对象
    /// </summary>
    public class ParObject
    {
        ///Id
        private byte _Id;
        /// <summary>
        /// Id is a byte, so only 0 to 255 can be stored here; a larger int must be narrowed before
        /// it is assigned.
        /// </summary>
        public byte Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        ///名称
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        ///英文名称
        private string _EnglishName;
        public string EnglishName
        {
            get { return _EnglishName; }
            set { _EnglishName = value; }
        }
        ///值
        private Int32 _Value;
        /// <summary>
        /// Value, Offset and the two limits are separate signed 32-bit fields; setting one of them
        /// never changes another.
        /// </summary>
        public Int32 Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        ///单位
        private string _Units;
        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        private bool _UseUnit;
        public bool UseUnit
        {
            get { return _UseUnit; }
            set { _UseUnit = value; }
        }

        ///偏移值
        private Int32 _Offset;
        public Int32 Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        ///最大值
        private Int32 _MaxValue;
        public Int32 MaxValue
        {
            get { return _MaxValue; }
            set { _MaxValue = value; }
        }

        ///最小值
        private Int32 _MinValue;
        public Int32 MinValue
        {
            get { return _MinValue; }
            set { _MinValue = value; }
        }
        
        /// <summary>
        /// IsShowCombox, IsValue2Index, UseUnit and ReadOnly all default to false on a new object.
        /// </summary>
        private bool _IsShowCombox;
        public bool IsShowCombox
        {
            get { return _IsShowCombox; }
            set { _IsShowCombox = value; }
        }

        private bool _IsValue2Index;
        public bool IsValue2Index
        {
            get { return _IsValue2Index; }
            set { _IsValue2Index = value; }
        }

        /// <summary>
        /// The list starts out null until one is assigned, so readers must check it before
        /// enumerating, even when IsShowCombox is true.
        /// </summary>
        private List<String> _ComboxItemList;
        public List<String> ComboxItemList
        {
            get { return _ComboxItemList; }
            set { _ComboxItemList = value; }
        }

        /// <summary>
        /// Type is a plain int with no enum behind it, so any value is accepted.
        /// </summary>
        private int _Type;
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private bool _ReadOnly;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

    }
}
