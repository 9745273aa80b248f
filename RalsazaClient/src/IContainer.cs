/*
 * Registers class instances by type and resolves them again by type.
 */
namespace Ralsaza.Client
{
    public interface IContainer
    {
        void Register<T>(T instance) where T : class;
        T Resolve<T>();
    }
}
