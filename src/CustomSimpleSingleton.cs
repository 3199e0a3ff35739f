/// <summary>
/// Gives subclass T one eagerly built shared instance, created through its public parameterless
/// constructor.
/// </summary>
public abstract class CustomSimpleSingleton<T> where T : class,new() {
    protected CustomSimpleSingleton(){
    }

    protected static readonly T _instance = new T();

    public static T Instance {
        get { return _instance; }
    }
    public static bool hasInstance=true;
}
