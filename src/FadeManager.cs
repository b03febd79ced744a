using UnityEngine;

//this is responsible for the fading animation for the main menu and the end menu.
public class FadeManager : MonoBehaviour
{
    public Animator anim; //its own animator because the scope of this should be the entire game, so that it can persist between scenes.
    public LevelLoader lvl;

    public void FadeToBlack()
    {
        // "Fade" must match the name of the bool parameter in the animator controller.
        anim.SetBool("Fade", true);
    }
    
    public void goToScene(int num)
    {
        // num is passed straight to LevelLoader.LoadScene.
        lvl.LoadScene(num);
    }
}
