namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// Marks a service interface whose binding the serialized sequences may look up by type.
    /// </summary>
    public interface IServiceLocatorBinding
    {
    }
}
