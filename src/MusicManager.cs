using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip mainTheme;
    public AudioClip menuTheme;
    // Start is called before the first frame update
    private void Start()
    {
        AudioManager.instance.PlayMusic(menuTheme, 0f);
    }
}
