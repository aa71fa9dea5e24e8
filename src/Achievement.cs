/*
 * Holds one achievement's id, display name, description and locked flag, with an int constructor
 * that fills the name and description from a fixed table. The parameterless constructor leaves the
 * achievement with id 0, empty strings and locked. The int constructor does the same and then
 * calls SetVars, so the table text always replaces the empty defaults. Ids 0 to 42 are covered;
 * the tiers come in series where each series' first entry has a plain name and later ones add
 * "[Rank n]".
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store the public fields; the private initialized flag is not one of
/// them.
/// </summary>
[Serializable]
public class Achievement
{
    public int id;
    public string name;
    /// <summary>
    /// Set true by both constructors, and nothing in this class ever clears it.
    /// </summary>
    public bool isLocked;
    public string description;
    /// <summary>
    /// A new instance starts with this false, so the guarded block in each constructor runs on
    /// every construction.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Produces a blank, locked achievement; SetVars is not called, so name and description stay
    /// empty.
    /// </summary>
    public Achievement()
    {
        if (!this.initialized)
        {
            this.isLocked = true;
            this.initialized = true;
        }
        // These assignments run after the guarded block, so they set the final starting values
        // whatever it did.
        this.id = 0;
        this.name = string.Empty;
        this.isLocked = true;
        this.description = string.Empty;
    }

    /// <summary>
    /// theID only selects the table entry in SetVars; the id field itself stays at the 0 set below,
    /// because SetVars assigns only name and description.
    /// </summary>
    public Achievement(int theID)
    {
        if (!this.initialized)
        {
            this.isLocked = true;
            this.initialized = true;
        }
        this.id = 0;
        this.name = string.Empty;
        this.isLocked = true;
        this.description = string.Empty;
        // Called last so it overwrites the empty strings; a subclass override of SetVars runs here
        // as well.
        this.SetVars(theID);
    }

    /// <summary>
    /// Maps an id to a name and a description; any id outside 0 to 42 matches no case and leaves
    /// both fields unchanged, so an instance from the int constructor keeps empty strings.
    /// </summary>
    public virtual void SetVars(int theID)
    {
        // Ids are laid out in consecutive blocks per series, for example 0 to 6 are the seven
        // Resource Riches ranks and 7 to 9 the three Rescue Ranger ranks.
        switch (theID)
        {
            // Rank 1 of a series carries no "[Rank n]" suffix; the suffix starts at 2 on the next
            // id.
            case 0:
                this.name = "Resource Riches";
                this.description = "Collect 10,000 total neu.";
                break;
            case 1:
                this.name = "Resource Riches [Rank 2]";
                this.description = "Collect 100k total neu.";
                break;
            case 2:
                this.name = "Resource Riches [Rank 3]";
                this.description = "Collect 500k total neu.";
                break;
            case 3:
                this.name = "Resource Riches [Rank 4]";
                this.description = "Collect 1 million total neu.";
                break;
            case 4:
                this.name = "Resource Riches [Rank 5]";
                this.description = "Collect 500M total neu.";
                break;
            case 5:
                this.name = "Resource Riches [Rank 6]";
                this.description = "Collect 1 billion total neu.";
                break;
            case 6:
                this.name = "Resource Riches [Rank 7]";
                this.description = "Collect 1 trillion total neu.";
                break;
            // Id 7 starts a new series, so its name drops the rank suffix again.
            case 7:
                this.name = "Rescue Ranger";
                this.description = "Rescue 1,000 total colonists.";
                break;
            case 8:
                this.name = "Rescue Ranger [Rank 2]";
                this.description = "Rescue 10,000 total colonists.";
                break;
            case 9:
                this.name = "Rescue Ranger [Rank 3]";
                this.description = "Rescue 50,000 total colonists.";
                break;
            case 10:
                this.name = "Skilled Savior";
                this.description = "Score 10,000 neu in a single mission.";
                break;
            case 11:
                this.name = "Skilled Savior [Rank 2]";
                this.description = "Score 50,000 neu in a single mission.";
                break;
            case 12:
                this.name = "Skilled Savior [Rank 3]";
                this.description = "Score 100k neu in a single mission.";
                break;
            case 13:
                this.name = "Experienced Explorer";
                this.description = "Complete your first mission.";
                break;
            case 14:
                this.name = "Experienced Explorer [Rank 2]";
                this.description = "Complete 50 missions.";
                break;
            case 15:
                this.name = "Experienced Explorer [Rank 3]";
                this.description = "Complete 100 missions.";
                break;
            case 16:
                this.name = "Experienced Explorer [Rank 4]";
                this.description = "Complete 500 missions.";
                break;
            case 17:
                this.name = "Experienced Explorer [Rank 5]";
                this.description = "Complete 1,000 missions.";
                break;
            // Single-entry achievement with no ranks; 19 then starts the six-rank research series
            // through 24.
            case 18:
                this.name = "Prismatic Performance";
                this.description = "Get a rainbow combo.";
                break;
            case 19:
                this.name = "Laboratory Laborer";
                this.description = "Complete your first research topic.";
                break;
            case 20:
                this.name = "Laboratory Laborer [Rank 2]";
                this.description = "Research 10 topics.";
                break;
            case 21:
                this.name = "Laboratory Laborer [Rank 3]";
                this.description = "Research 25 topics.";
                break;
            case 22:
                this.name = "Laboratory Laborer [Rank 4]";
                this.description = "Research 50 topics.";
                break;
            case 23:
                this.name = "Laboratory Laborer [Rank 5]";
                this.description = "Research 100 topics.";
                break;
            case 24:
                this.name = "Laboratory Laborer [Rank 6]";
                this.description = "Research 1,000 topics.";
                break;
            case 25:
                this.name = "Astro Architect";
                this.description = "Build your first colony.";
                break;
            case 26:
                this.name = "Astro Architect [Rank 2]";
                this.description = "Build 100 colonies.";
                break;
            case 27:
                this.name = "Astro Architect [Rank 3]";
                this.description = "Build 1,000 colonies.";
                break;
            case 28:
                this.name = "Astro Architect [Rank 4]";
                this.description = "Build 10,000 colonies.";
                break;
            // Another single-entry achievement, between the four colony ranks at 25 to 28 and the
            // three clone ranks at 30 to 32.
            case 29:
                this.name = "Macrocosmic Master";
                this.description = "Colonize the universe.";
                break;
            case 30:
                this.name = "Cloning Crackerjack";
                this.description = "Create your first clone.";
                break;
            case 31:
                this.name = "Cloning Crackerjack [Rank 2]";
                this.description = "Create 100 clones.";
                break;
            case 32:
                this.name = "Cloning Crackerjack [Rank 3]";
                this.description = "Create 1,000 clones.";
                break;
            // 33 to 38 are the six tick ranks, followed by the three dimension-shift ranks at 39
            // to 41.
            case 33:
                this.name = "Industrial Intervals";
                this.description = "Collect 1,000 neu ticks.";
                break;
            case 34:
                this.name = "Industrial Intervals [Rank 2]";
                this.description = "Collect 10,000 neu ticks.";
                break;
            case 35:
                this.name = "Industrial Intervals [Rank 3]";
                this.description = "Collect 50k neu ticks.";
                break;
            case 36:
                this.name = "Industrial Intervals [Rank 4]";
                this.description = "Collect 100k neu ticks.";
                break;
            case 37:
                this.name = "Industrial Intervals [Rank 5]";
                this.description = "Collect 500k neu ticks.";
                break;
            case 38:
                this.name = "Industrial Intervals [Rank 6]";
                this.description = "Collect 1 million neu ticks.";
                break;
            case 39:
                this.name = "Shift Seeker";
                this.description = "Shift dimensions for the first time.";
                break;
            case 40:
                this.name = "Shift Seeker [Rank 2]";
                this.description = "Shift dimensions 10 times.";
                break;
            case 41:
                this.name = "Shift Seeker [Rank 3]";
                this.description = "Shift dimensions 100 times.";
                break;
            // Highest id in the table; 43 or above, and negative ids, fall through with no match.
            case 42:
                this.name = "Paramount Position";
                this.description = "Achieve the maximum rank.";
                break;
        }
    }
}
