namespace WELLAVIO.TasksHandler.InterfacePlugins
{
    /// <summary>
    /// Every interface plug-in must support being switched on and off.
    /// </summary>
    public interface IInterfacePlugin
    {
        bool OnEnable();
        bool OnDisable();
    }
}
