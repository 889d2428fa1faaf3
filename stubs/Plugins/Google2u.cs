// Stand-in for the Google2u plug-in (spreadsheet databases): the interface CharacterInfo's fields use.
namespace Google2u
{
	public interface IGoogle2uDB { }
}
