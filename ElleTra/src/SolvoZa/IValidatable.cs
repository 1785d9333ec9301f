/*
 * Contract for objects that report through IsValid whether they are valid.
 */
namespace SolvoZa
{
    public interface IValidatable
    {
        bool IsValid();
    }
}
