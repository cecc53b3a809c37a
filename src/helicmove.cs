/*
 * A component with an empty body: no fields, no methods.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
}
