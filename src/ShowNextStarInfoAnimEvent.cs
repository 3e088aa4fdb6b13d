/*
 * Shows how many of five stars the current level earned and, on an animation event, celebrates
 * that count with particles. GeneralSettings.currentWorld picks the data: world 0 reads
 * starsWonInLevel at currentLevel, world 1 reads world2StarsWonInLevel at world2CurrentLevel, and
 * any other world leaves the card untouched. Awake writes the count as text early.
 * PlayStarParticles plays three matching particle systems, asks HighScoreMenu for the next-star
 * info and rewrites the text. The level index must lie inside the chosen array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowNextStarInfoAnimEvent : MonoBehaviour
{

    public HighScoreMenu highScoreScript;

    /// <summary>
    /// Fifteen systems in three rows of five: the digit after the underscore is the star count, so
    /// a count of n plays the nth system in each of rows 1, 2 and 3.
    /// </summary>
    public ParticleSystem  particleSystem1_1;  
    public ParticleSystem  particleSystem1_2;  
    public ParticleSystem  particleSystem1_3;
    public ParticleSystem  particleSystem1_4;
    public ParticleSystem  particleSystem1_5;

    public ParticleSystem particleSystem2_1;
    public ParticleSystem particleSystem2_2;
    public ParticleSystem particleSystem2_3;
    public ParticleSystem particleSystem2_4;
    public ParticleSystem particleSystem2_5;
    
    public ParticleSystem particleSystem3_1;
    public ParticleSystem particleSystem3_2;
    public ParticleSystem particleSystem3_3;
    public ParticleSystem particleSystem3_4;
    public ParticleSystem particleSystem3_5;

    /// <summary>
    /// Shows the count over a fixed maximum, so 3 stars gives "3/5".
    /// </summary>
    public Text numberOfStars;


    // Use this for initialization
    void Awake()
    {
        // Set in Awake so the card shows the count from its first frame, before any animation
        // event runs.
        if(GeneralSettings.currentWorld == 0)
        {
            numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
        }
        else if(GeneralSettings.currentWorld == 1)
        {
            numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
        }

    }

 
    /// <summary>
    /// Called as an animation event; when currentWorld is neither 0 nor 1, nothing happens.
    /// </summary>
    public void PlayStarParticles()
    {
        // Example: in world 0 at level 4 with starsWonInLevel[4] == 2, this plays
        // particleSystem1_2, 2_2 and 3_2, calls ShowNextStarInfo, then writes "2/5".
        if (GeneralSettings.currentWorld == 0)
        {
            switch (GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel])
            {
                case 1:
                    // .particleSystem on a component returns the ParticleSystem component on that
                    // field's GameObject, so each call plays the system on the assigned object.
                    particleSystem1_1.particleSystem.Play();
                    particleSystem2_1.particleSystem.Play();
                    particleSystem3_1.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    // The text is rewritten after ShowNextStarInfo, so it reflects the array value
                    // at that moment even if the value changed since Awake.
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
                case 2:
                    particleSystem1_2.particleSystem.Play();
                    particleSystem2_2.particleSystem.Play();
                    particleSystem3_2.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
                case 3:
                    particleSystem1_3.particleSystem.Play();
                    particleSystem2_3.particleSystem.Play();
                    particleSystem3_3.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
                case 4:
                    particleSystem1_4.particleSystem.Play();
                    particleSystem2_4.particleSystem.Play();
                    particleSystem3_4.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
                case 5:
                    particleSystem1_5.particleSystem.Play();
                    particleSystem2_5.particleSystem.Play();
                    particleSystem3_5.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
                // Counts outside 1 to 5, such as 0, play no particles but still show the next-star
                // info and refresh the text.
                default:
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.starsWonInLevel[GeneralSettings.currentLevel] + "/5";
                    break;
            }
        }
        else if(GeneralSettings.currentWorld == 1)
        {
            // Mirrors the world 0 switch, reading world 2's star array at world2CurrentLevel with
            // the same particle rows.
            switch (GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel])
            {
                case 1:
                    particleSystem1_1.particleSystem.Play();
                    particleSystem2_1.particleSystem.Play();
                    particleSystem3_1.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
                case 2:
                    particleSystem1_2.particleSystem.Play();
                    particleSystem2_2.particleSystem.Play();
                    particleSystem3_2.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
                case 3:
                    particleSystem1_3.particleSystem.Play();
                    particleSystem2_3.particleSystem.Play();
                    particleSystem3_3.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
                case 4:
                    particleSystem1_4.particleSystem.Play();
                    particleSystem2_4.particleSystem.Play();
                    particleSystem3_4.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
                case 5:
                    particleSystem1_5.particleSystem.Play();
                    particleSystem2_5.particleSystem.Play();
                    particleSystem3_5.particleSystem.Play();
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
                default:
                    highScoreScript.ShowNextStarInfo();
                    numberOfStars.text = GeneralSettings.world2StarsWonInLevel[GeneralSettings.world2CurrentLevel] + "/5";
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the win-star sound through SoundManager when an animation event calls it.
    /// </summary>
    public void WinStarSound()
    {
        SoundManager.Instance.SoundWinStarPlay();
    }
}
