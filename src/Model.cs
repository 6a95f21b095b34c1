/// <summary>
/// Base of the data models.
/// </summary>
public class Model
{
}
