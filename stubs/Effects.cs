// Stand-ins for two renderer effects: a camera filter that draws the screen as paper, and a sword's
// weapon trail. They hold the values that the game's scripts set; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_Drawing_Paper3 : MonoBehaviour
{
    public float Pencil_Correction;
    public float Fade_With_Original;
    public float Corner_Lose;
}

public class MeleeWeaponTrail : MonoBehaviour
{
    public float _lifeTime;
    public Color[] _colors;
}
