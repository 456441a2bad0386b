// Stand-in for the camera blur image effect: a component that draws nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
