/*
 * Keeps one shared table from dress item type to chosen index. The instance is created on first
 * access, with eyelens and shoes set to 0.
 */
using UnityEngine;
using System.Collections.Generic;
public class DressData
{
    private static DressData m_instance = null;
    public static DressData Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new DressData();
                m_instance.initData();
            }
            return m_instance;
        }
    }
    private Dictionary<string, int> _data = new Dictionary<string, int>();
    public void initData(bool _isdefaultdata = true) {
        _data.Clear();
        if (_isdefaultdata) {
            defaultdata();
        }
    }
    private void defaultdata() {
        setData("eyelens", 0);
        setData("shoes", 0);
    }
    public int getdata(string type) {
        if (_data.ContainsKey(type)) {
            return _data[type];
        }
        // A type that was never set reads 255 instead of throwing, so callers must treat 255 as no
        // choice. After initData(false), every type reads 255.
        return 255;
    }
    public void setData(string type, int index) {
        if (_data.ContainsKey(type)) {
            _data[type] = index;
        } else {
            _data.Add(type, index);
        }
    }
}
