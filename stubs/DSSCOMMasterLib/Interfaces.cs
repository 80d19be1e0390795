// Stand-in for MicroStrategy's DSSCOMMasterLib (not to be had here): the interfaces that src/ uses and
// nobody declares. src/ calls no member of theirs.
namespace DSSCOMMasterLib
{
    public interface IDSSComponent
    {
    }

    public interface IDSSClientServices5
    {
    }

    public interface IDSSSource5
    {
    }
}
