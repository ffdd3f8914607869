// Stand-in for 2D Toolkit's sprite components: nothing is drawn; the animator remembers the clip
// it was asked to play.
using UnityEngine;

public class tk2dSprite : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string ClipPlaying;

    public void Play(string name) => ClipPlaying = name;
}
