//data object for tournament bracket modules, each containing a group of dtos, and pointers to their children modules
public class Tournament_ModuleData {

	public Common.Operations.DataTransferObjects.Tournament.TournamentBracketDTO bracketDTO;//bracket dto at the point of this module, which is connected to its children
	public Tournament_ModuleData firstChild;//child module 1, or null if no child
	public Tournament_ModuleData secondChild;//child module 2, or null if no child

    public Tournament_ModuleData(Common.Operations.DataTransferObjects.Tournament.TournamentBracketDTO b, Tournament_ModuleData f, Tournament_ModuleData s)
    {
        bracketDTO = b;
        firstChild = f;
        secondChild = s;
    }
}
