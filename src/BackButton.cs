using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Botón atrás de Android: pila de acciones en la que se saca y ejecuta la última que se ha añadido.
/// </summary>
public class BackButton : Singleton<BackButton> {
    public delegate void BackButtonAction();

    private List<BackButtonAction> actions = new List<BackButtonAction>();

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            ExecuteBackButtonAction();
    }

    public void AddAction(BackButtonAction action)
    {
        actions.Add(action);
    }

    public void RemoveAction(BackButtonAction action)
    {
        actions.Remove(action);
    }

    public void Clear()
    {
        actions.Clear();
    }

    public void ExecuteBackButtonAction()
    {
        if (enabled && actions.Count > 0)
        {
            BackButtonAction action = actions[actions.Count - 1];
            actions.RemoveAt(actions.Count - 1);
            action();
        }
    }
}
