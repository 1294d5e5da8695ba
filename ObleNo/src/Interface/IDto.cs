namespace ObleNo.Interface
{
    /// <summary>
    /// Marks a type that is sent whole as one payload.
    /// </summary>
    public interface IDto
    {
    }
}
