/*
 * Wraps a tournament bracket DTO and links it to two other nodes of the same type, parentPlayer1
 * and parentPlayer2, so entries form a linked tree.
 */
using UnityEngine;
using Common.Operations.DataTransferObjects.Tournament;

public class Tournament_ModuleData
{
    public TournamentBracketDTO bracketDTO;
    public Tournament_ModuleData parentPlayer1;
    public Tournament_ModuleData parentPlayer2;

	public Tournament_ModuleData(TournamentBracketDTO bracketDTO, Tournament_ModuleData player1Parent, Tournament_ModuleData player2Parent)
	{
        this.bracketDTO = bracketDTO;
        this.parentPlayer1 = player1Parent;
        this.parentPlayer2 = player2Parent;
	}
}
