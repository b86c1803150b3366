using System;

/// <summary>
/// Attribute used by C# method that is invoked by native IL2CPP code
/// via a function pointer.  This is for use on iOS and other IL2CPP
/// platforms.  See
/// https://docs.unity3d.com/Manual/IL2CPP-BestPracticesWithPlugins.html
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The type argument is not stored; the constructor does nothing.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
