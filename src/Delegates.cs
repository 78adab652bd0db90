// Callbacks the screens and managers hand to each other.
public delegate void DelegateDefault();
public delegate void DelegateBool(bool _value);
public delegate void DelegateInt(int _value);
public delegate void DelegateCallback<T>(T _value);
