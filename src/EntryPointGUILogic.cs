using UnityEngine;

/// <summary>
/// Pantalla de inicio de los retos; ManagerChallenge la guarda en startChallengePanel.
/// </summary>
public class EntryPointGUILogic : MonoBehaviour
{
}
