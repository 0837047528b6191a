/*
 * Declares an empty singleton that only gets MonoSingleton's one-instance handling.
 */
namespace _Calnoto
{
    public class EventManager : MonoSingleton<EventManager>
    {
    }
}
