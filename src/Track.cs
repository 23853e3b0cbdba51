/*
 * Declares an empty Track component that objects can carry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Track : MonoBehaviour
{
}
