using UnityEngine;
using System;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects.Tournament;

public class TournamentBuilder : Singleton<TournamentBuilder>
{
    Dictionary<int, List<TournamentBracketDTO>> sortedDataByStage;
    int totalStages;
    Action<Tournament_ModuleData> finishedCallback;

	/*
     * entry point to this class, takes the list of brackets, sorts them into dictionairy per tournament stage and where a bracket starts
     * on a specific stage empty bracket DTOs are added to accommodate adding the module later on
     * examples: a final has 2 entries, round of 8 has 8 entries, if there is a bye in the round of 8 2 entries will be added: the bye bracket and one empty entry
     * after sorting the list the module data is generated stage by stage, the last generated module is the finals
     */
	public void Init(List<TournamentBracketDTO> brackets, int _totalStages, Action<Tournament_ModuleData> cb) 
    {
        totalStages = _totalStages;
        finishedCallback = cb;
        SortToStages(brackets);
    }

    /*
     * assumes we want only in-tournament modules, so stages are 1 - totalStages -> 1 is after selection, totalStages is the finals
     */
    private void SortToStages(List<TournamentBracketDTO> brackets)
    {
        /*
         * first fill the stage lists with modules per stage, after each iteration halve the expected count
         * missing brackets are filled with nulls: if stage 1 expects 64 brackets but there are only 2, 62 nulls will be added
         */
        sortedDataByStage = new Dictionary<int, List<TournamentBracketDTO>>();
        // Expected count halves each stage: with 4 stages that is 8, 4, 2, then 1 for the finals.
        // With fewer than 1 stage the loop never runs.
        int bracketCount = (int)Mathf.Pow(2, totalStages-1);
        for (int i = 1; i < totalStages + 1; ++i)
        {
            // Brackets whose stage falls outside 1..totalStages are dropped.
            sortedDataByStage.Add(i, brackets.FindAll(o => o.TournamentStage == i));

            // This only pads. A stage holding more brackets than expected keeps them all.
            while (sortedDataByStage[i].Count < bracketCount)
            {
                sortedDataByStage[i].Add(null);
            }
            bracketCount /= 2;
        }

        // Without a callback no modules are generated.
        if (finishedCallback != null)
        {
            finishedCallback(GenerateModules());
        }
    }

    /*
     * if generating the module modifies the list the for loop will not work, both lists are needed because we need the parent 
     */
    private Tournament_ModuleData GenerateModules()
    {
        List<Tournament_ModuleData> parentItems = new List<Tournament_ModuleData>();
        List<Tournament_ModuleData> childItems = new List<Tournament_ModuleData>();
        Tournament_ModuleData finalModule = null;

        foreach (KeyValuePair<int, List<TournamentBracketDTO>> keyValuePair in sortedDataByStage)
        {
            foreach (TournamentBracketDTO stageBracket in keyValuePair.Value)
            {
                Debug.Log(keyValuePair.Key + ": " + ((stageBracket != null) ? stageBracket.FirstFighterName + " vs " + stageBracket.SecondFighterName : "empty"));
            }
        }

        /*
         * first it checks if the bracket has anything it needs to have been generated from, in case of first round that is always null, otherwise data is searched
         * the data cannot be null, because of the "nulls added after filling the stage dictionaries"
         */
        for (int i = 1; i < totalStages + 1; ++i)
        {
            // The previous stage's modules become the pool of parents for this stage.
            parentItems = childItems;
            childItems = new List<Tournament_ModuleData>();

            foreach (TournamentBracketDTO bracket in sortedDataByStage[i])
            {
                Tournament_ModuleData parent1 = null, parent2 = null;

                if (i > 1)
                {
                    // on later stage finds the modules needed to make the next
                    parent1 = parentItems.Find(o => o.bracketDTO != null && bracket != null && (o.bracketDTO.FirstFighterId == bracket.FirstFighterId || o.bracketDTO.SecondFighterId == bracket.FirstFighterId));
                    parent2 = parentItems.Find(o => o.bracketDTO != null && bracket != null && (o.bracketDTO.FirstFighterId == bracket.SecondFighterId || o.bracketDTO.SecondFighterId == bracket.SecondFighterId));

                    // if no parents found: byes on next round, module needs parents
                    if (parent1 == null)
                    {
                        // Falls back to the first remaining module other than the other parent. It
                        // stays null once the pool runs dry.
                        parent1 = parentItems.Find(o => o != parent2);
                    }

                    if (parent2 == null)
                    {
                        parent2 = parentItems.Find(o => o != parent1);
                    }

                    // Each parent is taken out so later brackets in this stage can't claim it
                    // again.
                    parentItems.Remove(parent1);
                    parentItems.Remove(parent2);
                }

                // Stage 1 modules always get null parents.
                finalModule = new Tournament_ModuleData(bracket, parent1, parent2);
                childItems.Add(finalModule);
            }
        }   

        // This is the last module built, taken from the final stage's list. It is null when
        // totalStages is below 1.
        return finalModule;
    }
}
