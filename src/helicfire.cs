/*
 * A component that declares nothing and does nothing.
 */
using UnityEngine;

public class helicfire : MonoBehaviour
{
}
