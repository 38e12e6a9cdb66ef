/*
 * Empty component: Start and Update contain no statements.
 */
using UnityEngine;

public class GUIPnChallengeRadarFinish : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
