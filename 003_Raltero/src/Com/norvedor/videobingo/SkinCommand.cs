/*
 * Applies skin configuration to four UI roots: the HUD, wager screen, main game and a skinnable
 * object group. It then sets the background sprite, dispatches the transform update signal and
 * releases itself. For each root, Skin walks a config tree node by node. Each node names a child
 * path and optionally a sprite, font settings, a Spine skeleton and a local scale. Missing sprite,
 * font or Spine assets are logged as breadcrumbs and skipped rather than stopping the walk.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class SkinCommand : VBCommand
    {
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;


        /// <summary>
        /// Fonts already reported as missing. Each missing font name is logged once per command
        /// instance, across all four roots.
        /// </summary>
        private List<string> missingFonts = new List<string>();

        [Inject]
        public UIConfigModel uiConfigModel { get; set; }
        [Inject]
        public ConfigModel configModel { get; set; }
        [Inject]
        public AssetManager assetManager { get; set; }
        [Inject]
        public InitTransformUpdateSignal initTransformUpdateSignal { get; set; }

        public override void Execute()
        {
            Skin(commonGameObjectRefs.GetCommonHud(ConfigModel.DeviceType), uiConfigModel.GetKeyForHUD());
            Skin(ReferenceCache.instance.gameObjectRefs.GetWagerScreen(ConfigModel.DeviceType), uiConfigModel.GetKeyForWagerScreen());
            Skin(ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType), uiConfigModel.GetKeyForMainGame());
            Skin(ReferenceCache.instance.gameObjectRefs.GetDISkinnableObject(), uiConfigModel.GetKeyForDISkinnableObjects());
            commonGameObjectRefs.GetBgCanvas().GetComponent<Image>().sprite = assetManager.GetSpriteByName("Background");

            // Signalled only after all four roots and the background have been skinned.
            initTransformUpdateSignal.Dispatch();

            Release();
        }

        private void Skin(GameObject rootGameObject, string key)
        {
            VBLog.LeaveBreadcrumb("[SkinCommand]:(rootGameObject: " + rootGameObject.name + "), (Key: " + key + ")");
            Transform t = rootGameObject.transform;
            KTree tree = uiConfigModel.GetSkinData(key);
            // The start node is looked up with the key passed as both arguments. The loop then
            // follows tree.GetNext until it returns null.
            KTreeNode currNode = uiConfigModel.GetSkinNodeFor(key, key);
            while (currNode != null)
            {
                UISkinVO vo = (UISkinVO) currNode.data;

                // skinning Image comp
                if (vo.sprite != null && string.IsNullOrEmpty(vo.sprite) == false)
                {
                    Sprite sprite = assetManager.GetSpriteByName(vo.sprite);
                    // vo.path is resolved relative to the root. Each configured path must exist
                    // there, because Find returns null for a path that does not.
                    Image   skinImageCmpt = t.Find(vo.path).GetComponent<Image>();
                    // The sprite is assigned only when both the asset and the Image exist. A
                    // missing sprite is logged only if there is an Image to receive it.
                    if (sprite != null && skinImageCmpt != null)
                    {
                        skinImageCmpt.sprite = sprite;
                    }
                    else if (skinImageCmpt != null)
                    {
                        VBLog.LeaveBreadcrumb("[SkinCommand]: Skin missing for Image Cmpt : "+vo.ToString() +"At Path "+vo.path);
                    }
                }

                // skinning Font comp
                if (vo.font != null)
                {
                    GameObject go = t.Find(vo.path).gameObject;
                    Text txtComponent = go.GetComponent<Text>();
                    // Size, color and text are applied even when the font asset is missing. In
                    // that case the text keeps its current font but still gets the new settings.
                    txtComponent.fontSize = vo.fontSize;
                    txtComponent.color = new Color(vo.fontColor.r, vo.fontColor.g, vo.fontColor.b, vo.fontColor.a);

                    Font font = assetManager.GetFont(vo.font);

                    if (font != null)
                    {
                        txtComponent.font = font;
                    }
                    else if (missingFonts.Contains(vo.font) == false)
                    {
                        missingFonts.Add(vo.font);
                        VBLog.LeaveBreadcrumb("[SkinCommand]: Font missing in bundle: " + vo.font);
                    }


                    txtComponent.text = vo.text;

                    if (vo.fontOutlines != null)
                    {
                        // The object's Outline components are matched to the configured list by
                        // count. Extras are destroyed from the end of the array, and a shortfall
                        // is filled with new components.
                        Outline[] outlines = go.GetComponents<Outline>();
                        if (outlines == null)
                        {
                            outlines = new Outline[vo.fontOutlines.Count];
                        }

                        if (outlines.Length != vo.fontOutlines.Count)
                        {
                            // Example: 3 configured outlines and 1 existing gives count 2, so two
                            // Outlines are added. 1 configured and 3 existing gives -2, so indexes
                            // 2 and then 1 are destroyed.
                            int count = vo.fontOutlines.Count - (outlines.Length);
                            if (count < 0)
                            {
                                count = (int)Mathf.Abs(count);
                                for (int x = 0; x < count; x++)
                                {
                                    UnityEngine.Object.Destroy(outlines[outlines.Length - 1 - x]);
                                }

                                outlines = go.GetComponents<Outline>();
                            }
                            else
                            {
                                for (int x = 0; x < count; x++)
                                {
                                    go.AddComponent<Outline>();
                                }

                                outlines = go.GetComponents<Outline>();
                            }
                        }

                        // Color and distance are set by index, pairing the i-th configured outline
                        // with the i-th component.
                        for (int x = 0; x < vo.fontOutlines.Count; x++)
                        {
                            SkinColor col = vo.fontOutlines[x].outlineColor;
                            outlines[x].effectColor = new Color(col.r, col.g, col.b, col.a);
                            outlines[x].effectDistance = new Vector2(vo.fontOutlines[x].effectDistance.x,
                                vo.fontOutlines[x].effectDistance.y);
                        }
                    }
                }

                // skin spine
                if (string.IsNullOrEmpty(vo.spineSkeletonData) == false)
                {
                    // The skeleton data asset and its scale are set first, then Reset is called,
                    // and only then are loop, time scale and animation name applied.
                    SkeletonAnimation skinSpineComponent = t.Find(vo.path).GetComponent<SkeletonAnimation>();
                    SkeletonDataAsset skeletonData = assetManager.GetSpineDataAssetByName(vo.spineSkeletonData);
                    if (skeletonData != null)
                    {
                        skinSpineComponent.skeletonDataAsset = skeletonData;
                        skinSpineComponent.skeletonDataAsset.scale = vo.spineSkeletonDataScale;
                        skinSpineComponent.Reset();
                        skinSpineComponent.loop = vo.spineLoop;
                        skinSpineComponent.timeScale = vo.spineTimeScale;
                        skinSpineComponent.AnimationName = vo.spineAnimation;
                    }
                    else
                    {
                        VBLog.LeaveBreadcrumb("[SkinCommand]: Spine missing in bundle: " + vo.spineSkeletonData);
                    }
                }


                // skin local scale
                if (vo.localScale != null)
                {
                    Transform newT = t.Find(vo.path);
                    // Only x and y come from the config; z is fixed at 1.
                    Vector3 newScale = new Vector3(vo.localScale.x, vo.localScale.y, 1f);
                    newT.localScale = newScale;
                }

                currNode = tree.GetNext(currNode);
            }
        }
    }
}
