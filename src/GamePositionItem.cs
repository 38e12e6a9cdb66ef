using UnityEngine;

/// <summary>
/// Marca un objeto del mundo que tiene su sitio en el juego (puntos de foto, retos...).
/// </summary>
public class GamePositionItem : MonoBehaviour {
}
