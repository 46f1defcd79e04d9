/*
 * Contract for removing one kind of component: Match tests a target, PickAdditionalTargets grows
 * the list, then members tint, check, price, confirm and remove it.
 */
using UnityEngine;

namespace QuateRel.Tools.Remover;

public interface IRemoverHandler
{
    bool Match(Component target);

    Vector3 GetTooltipWorldPosition(Component target);

    Audio.Sound GetRemoveSound(Component target);

    void PickAdditionalTargets(Component target, UniqueList<Component> targets);

    void SetTint(UniqueList<Component> targets, Color? color);

    void Remove(UniqueList<Component> targets);

    bool CanRemove(UniqueList<Component> targets, out string reason);

    double GetRemovePrice(UniqueList<Component> targets);

    bool RequiresConfirmation(Component target, out string confirmationMessage);
}
