/*
 * Shows the washing-machine creature's damage level by switching its child sprites on or off. Each
 * state is a list of child names to show. all_sprites holds five damage levels in order, and
 * create_puddles holds two temporary spilling poses. renderMachine activates exactly the children
 * named in one list, and nextState moves one level further. CreatePuddle shows a spilling pose for
 * one second before a coroutine restores the current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowHurtingOfWashmachine : MonoBehaviour
{
    /// <summary>
    /// Parent whose direct children are the sprite parts; children are matched by exact name,
    /// including doubled and leading spaces.
    /// </summary>
    public GameObject washMachine;
    /// <summary>
    /// Index into all_sprites; starts at 0 and only grows, one step per nextState, with valid
    /// values 0 to 4.
    /// </summary>
    private int state;

    /// <summary>
    /// Name lists for the permanent damage levels, filled in Start in order from undamaged to dead.
    /// </summary>
    private List<string[]> all_sprites = new List<string[]>();
    /// <summary>
    /// Name lists for the spilling poses: entry 0 goes with level 1, entry 1 with levels 2 and
    /// above.
    /// </summary>
    private List<string[]> create_puddles = new List<string[]>();

    /// <summary>
    /// Set by the first Start only; a second component still renders but is never reached through
    /// Instance.
    /// </summary>
    private static ShowHurtingOfWashmachine instance;

    public static ShowHurtingOfWashmachine Instance
    {
        get { return instance; }
    }

	/// <summary>
	/// Current damage level, read-only from outside so only nextState changes it.
	/// </summary>
	public int State
	{
		get { return state; }
	}

    /// <summary>
    /// Builds all lists and then draws level 0; until this runs the lists are empty, so rendering
    /// from elsewhere has nothing to index.
    /// </summary>
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Level 0: intact parts, both right-arm clamps, the green happy face and a full water
        // tank.
        all_sprites.Add(new string[] { "body",
            "door cover",
            "glas",
            "green happy",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "left  shoulder #1",
            "left arm clamp 1",
            "left arm clamp 1 #1",
            "left arm clamp 2",
            "left arm clamp 2 #1",
            "left wrist",
            "left wrist #1",
            "right arm",
            "right arm #1",
            "right arm clamp 1",
            "right arm clamp 1 #1",
            "right arm clamp 2",
            "right arm clamp 2 #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "water full",
            "wheel left",
            "wheel right",
            "handle",
            "wheel back left",
            "wheel back right"
        });

        //Crazy composition of arayys to keep all logic in one script. Each array is a state of creature.
        all_sprites.Add(new string[] { "body",
            "right arm clamp 1",
            "right arm clamp 1 #1",
            "right arm clamp 2",
            "right arm clamp 2 #1",
            "right arm",
            "right arm #1",
            "door cover",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "orange annoyed",
            "water 2 3rds",
            "handle",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "hole"
        });

        // Level 2: the clamps are gone, the face is red angry, water drops to one third, and more
        // cracks plus shattered glass appear on top of level 1's damage.
        all_sprites.Add(new string[] { "body",
            "door cover",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "right arm",
            "right arm #1",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "red angry",
            "water 1 3rd",
            "handle",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "crack 6 right bottom",
            "crack 7 #1",
            "crack 7 #2",
            "crack 7 left mid",
            "crack 8 #1",
            "crack 8 left bottom",
            "crack 9 bottom left",
            "display broken off",
            "glass shattered",
            "hole"
        });

        // Level 3: no face sprite but dead glitch, water still at one third, with further cracks
        // on the cover and bottom.
        all_sprites.Add(new string[] { "body",
            "door cover",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "right arm",
            "right arm #1",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm",
            "right arm #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "handle",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "crack 6 right bottom",
            "crack 7 #1",
            "crack 7 #2",
            "crack 7 left mid",
            "crack 8 #1",
            "crack 8 left bottom",
            "crack 9 bottom left",
            "display broken off",
            "glass shattered",
            "crack 10 #1",
            "crack 10 bottom",
            "crack 11 bottom rigth",
            "crack left cover 2",
            "crack left cover 3",
            "crack left cover 4",
            "crack left cover 5",
            "dead glitch",
            "display crack 1",
            "water 1 3rd",
            "hole"
        });

        // Level 4, the highest valid state: dead x and bluescreen faces, more display cracks and
        // an empty tank.
        all_sprites.Add(new string[] { "body",
            "door cover",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "right arm",
            "right arm #1",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm",
            "right arm #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "handle",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "crack 6 right bottom",
            "crack 7 #1",
            "crack 7 #2",
            "crack 7 left mid",
            "crack 8 #1",
            "crack 8 left bottom",
            "crack 9 bottom left",
            "display broken off",
            "glass shattered",
            "crack 10 #1",
            "crack 10 bottom",
            "crack 11 bottom rigth",
            "crack left cover 2",
            "crack left cover 3",
            "crack left cover 4",
            "crack left cover 5",
            "dead x",
            "dead bluescreen",
            "display crack 2",
            "display crack 3",
            "water empty",
            "hole"
        });

        // Spilling pose for level 1: door open, second glass part, water spilling out, orange
        // annoyed face and the level 1 cracks, with the tank at two thirds.
        create_puddles.Add(new string[] { " water spilling out",
            "door cover opened",
            "glas #1",
            "orange annoyed",
            "body",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm",
            "right arm #1",
            "right arm clamp 1",
            "right arm clamp 1 #1",
            "right arm clamp 2",
            "right arm clamp 2 #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "orange annoyed",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "hole",
            "water 2 3rds"
        });

        // Spilling pose for levels 2 and above: like the first but with the red angry face, no
        // clamps and the tank at one third; the cracks added in levels 2 to 4 are hidden while it
        // shows.
        create_puddles.Add(new string[] { " water spilling out",
            "door cover opened",
            "glas #1",
            "red angry",
            "body",
            "glas",
            "left  arm",
            "left  arm #1",
            "left  arm lower",
            "left  arm lower #1",
            "left  shoulder",
            "left  shoulder #1",
            "left wrist",
            "left wrist #1",
            "right arm",
            "right arm #1",
            "right arm lower",
            "right arm lower #1",
            "right shoulder",
            "right shoulder #1",
            "right wrist",
            "right wrist #1",
            "wheel left",
            "wheel right",
            "display crack 1",
            "display crack 2",
            "display broken off",
            "crack  left cover 1",
            "crack 2 top mid",
            "crack 3 #1",
            "crack 3 right top",
            "crack 4 left top",
            "crack 6 #1",
            "cable electrified",
            "wheel back left",
            "wheel back right",
            "hole",
            "water 1 3rd"
        });

        renderMachine(all_sprites, state);
    }

    /// <summary>
    /// Shows a child exactly when its name appears in sprites[index] and hides it otherwise, so any
    /// part not listed, including new children, ends up hidden. Only direct children of washMachine
    /// are toggled; deeper descendants are not set themselves. Duplicate names in a list do no
    /// harm, since IndexOf only asks whether one exists. An index outside the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void renderMachine(List<string[]> sprites, int index)
    {
        foreach (Transform child in washMachine.transform)
        {
            if (System.Array.IndexOf(sprites[index], child.name) > -1)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void nextState()
    {
        // Example: from level 1 this draws level 2; there is no bound check here, so callers must
        // not go past level 4.
        state += 1;

        renderMachine(all_sprites, state);
    }

    /// <summary>
    /// Waits one second of scaled game time, so it stalls while Time.timeScale is 0, then redraws
    /// whatever level state holds at that moment.
    /// </summary>
    IEnumerator turnBack()
    {
        yield return new WaitForSeconds(1.0f);

        renderMachine(all_sprites, state);
    }

    /// <summary>
    /// Level 0 has no spilling pose, so only the one-second redraw runs. Example: at level 3 the
    /// second pose shows, then level 3 returns. Overlapping calls each start their own coroutine,
    /// so an earlier one can end a later pose before its full second.
    /// </summary>
    public void CreatePuddle()
    {
        if (state == 1)
        {
            renderMachine(create_puddles, 0);
        }
        if (state >= 2)
        {
            renderMachine(create_puddles, 1);
        }

        StartCoroutine(turnBack());
    }
}
