/*
 * Attaches an integer decoration id to a scene object and nothing else.
 */
using UnityEngine;

public class DecorationController : MonoBehaviour
{
    public int idDecoration;
}
