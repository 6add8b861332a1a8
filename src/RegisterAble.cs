/*
 * Keeps a private dictionary for subclasses that store items by key. A missing key yields
 * default(ValueType), which is null for reference types, Register overwrites an existing key, and
 * UnRegister ignores keys it does not hold.
 */
using System;
using System.Collections.Generic;

public class RegisterAble<KeyType, ValueType>
{
    Dictionary<KeyType, ValueType> m_registed = new Dictionary<KeyType, ValueType>();

    public RegisterAble()
    {
    }

    /// <summary>
    /// 根据key获取
    /// </summary>
    protected ValueType GetByKey(KeyType key)
    {
        if (m_registed.ContainsKey(key))
        {
            return m_registed[key];
        }

        return default(ValueType);
    }

    /// <summary>
    /// 注册
    /// </summary>
    protected void Register(KeyType key, ValueType value)
    {
        m_registed[key] = value;
    }

    /// <summary>
    /// 取消注册
    /// </summary>
    protected void UnRegister(KeyType key)
    {
        if (m_registed.ContainsKey(key))
        {
            m_registed.Remove(key);
        }
    }

    /// <summary>
    /// 获取所有KEY
    /// </summary>
    protected Dictionary<KeyType, ValueType>.KeyCollection GetAllKeys()
    {
        // The key collection is a live view of the dictionary, so registering or unregistering
        // while enumerating it throws InvalidOperationException.
        return m_registed.Keys;
    }
}
