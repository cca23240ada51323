/*
 * An empty component with no fields or behaviour, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.Video;

public class RenderTexturePlayback : MonoBehaviour {

}
