/*
 * Runs the campaign store, download and main-menu screens of the editor UI. Store data sits in the
 * flat string array storeFile: index 4 holds a count, and each campaign takes five fields starting
 * at index 5. Buttons are shown or hidden by moving them along z, and panels by moving them along
 * x. The purchase and update paths create target folders, reset the download counters and then
 * call StoreOK and downloadCampaigns, in that order.
 */
using UnityEngine;
using System.IO;

public partial class EditorGUIScript : MonoBehaviour {

/// <summary>
/// Steps the selection back one, then lets FindLastCampaign settle which campaign is actually
/// shown.
/// </summary>
public virtual void StoreLast() {
    int _1dOffset = 0;
    storeSelect--;
    storeSelect = FindLastCampaign(storeSelect);
    // For example, storeSelect 2 gives offset 15, so the price is at 15, the name at 16, the
    // description at 17 and the folder list at 19.
    _1dOffset=storeSelect*5+5;
    // A nonzero update flag puts the update button forward and the buy button back, and leaves the
    // price blank.
    if (campaignsUpdate[storeSelect]!=0){
        storePriceText.Text = "";
        storeBuyButton.transform.localPosition = new Vector3(storeBuyButton.transform.localPosition.x,storeBuyButton.transform.localPosition.y,-40);
        storeUpdateButton.transform.localPosition = new Vector3(storeUpdateButton.transform.localPosition.x,storeUpdateButton.transform.localPosition.y,3.28f);
    }else{
        
        storePriceText.Text = "$"+storeFile[_1dOffset];
        storeBuyButton.transform.localPosition = new Vector3(storeBuyButton.transform.localPosition.x,storeBuyButton.transform.localPosition.y,3.28f);
        storeUpdateButton.transform.localPosition = new Vector3(storeUpdateButton.transform.localPosition.x,storeUpdateButton.transform.localPosition.y,-40);
    }
    storeNameText.Text = storeFile[_1dOffset+1];
    storeDescriptionText.Text = storeFile[_1dOffset+2];
    // With no earlier campaign before this one, the back button is pushed back to z -40.
    if (IsLastCampaign(storeSelect-1)==0){
        storeLastButton.transform.localPosition = new Vector3(storeLastButton.transform.localPosition.x,storeLastButton.transform.localPosition.y,-40);
    }
    // Moving back means a later campaign exists, so the next button is brought forward to z -8.11.
    if (IsNextCampaign(storeSelect+1)!=0){
        storeNextButton.transform.localPosition = new Vector3(storeNextButton.transform.localPosition.x,storeNextButton.transform.localPosition.y,-8.11f);
    }
}

public virtual void StoreOKButton() {
    string[] extraFiles = new string[0];
    int i;
    int length;
    length = int.Parse(storeFile[4]);
    extraFiles = new string[length];
    i=0;
    for(; i < length; i+=1){
        // Index 8 + i*5 is the fourth field of campaign i, since that campaign's block starts at 5
        // + i*5.
        extraFiles[i] = storeFile[8 + i * 5];
    }
    buttonDown = 60;
    // Slides the store panel to x 400 and the download panel to x 47.
    storePanel.transform.position = new Vector3 (400, ((UnityEngine.Component) storePanel).transform.position.y, ((UnityEngine.Component) storePanel).transform.position.z);
    downloadPanel.transform.position = new Vector3 (47, ((UnityEngine.Component) downloadPanel).transform.position.y, ((UnityEngine.Component) downloadPanel).transform.position.z);
    downloadText.Text = "Connecting";
    downloadTimer = 0;
}

public virtual void StoreUpdateButton() {
    downloadText.Text = "Connecting";
    DownloadPurchase();
    downloadTimer = 0;
}

public virtual void DownloadPurchase() {
    int _1dOffset = 0;
    string downloadPath;
    _1dOffset=storeSelect*5+5;
    downloadPath = "";
    // Only runtimes 1 and 2 prefix the persistent data path; the others use relative folders.
    if ((myRuntime==1 || myRuntime==2)){
        downloadPath = Application.persistentDataPath;
        downloadPath += "/";
    }
    downloadTime = 0;
    // The fifth field is a '|'-separated folder list, so "a | b" becomes "a" and "b" after the
    // trim below.
    results = storeFile[_1dOffset+4].Split(new char[]{char.Parse("|")});
    // This loop reuses _1dOffset as its index, so the campaign offset is gone once it starts.
    for (_1dOffset = 0;_1dOffset < results.Length; _1dOffset+=1){
        results[_1dOffset] = results[_1dOffset].Trim();
        // A folder that IsInsideFolder rejects for the base path is skipped, not created.
        if (!IsInsideFolder(downloadPath, results[_1dOffset])) continue;
        Directory.CreateDirectory((downloadPath + results[_1dOffset]));
    }
    buttonDown = 15;
    // These counters are reset before downloadCampaigns starts the transfer.
    missionCount = -1;
    dirCount = 0;
    missionWaiting = 0;
    StoreOK();
    downloadPanel.transform.position = new Vector3 (47, ((UnityEngine.Component) downloadPanel).transform.position.y, ((UnityEngine.Component) downloadPanel).transform.position.z);
    downloadCampaigns();
}

/// <summary>
/// Takes the same steps as DownloadPurchase.
/// </summary>
public virtual void StoreOKButtonOld() {
    int _1dOffset = 0;
    string downloadPath;
    _1dOffset=storeSelect*5+5;
    downloadPath = "";
    if ((myRuntime==1 || myRuntime==2)){
        downloadPath = Application.persistentDataPath;
        downloadPath += "/";
    }
    downloadTime = 0;
    results = storeFile[_1dOffset+4].Split(new char[]{char.Parse("|")});
    for (_1dOffset = 0;_1dOffset < results.Length; _1dOffset+=1){
        results[_1dOffset] = results[_1dOffset].Trim();
        if (!IsInsideFolder(downloadPath, results[_1dOffset])) continue;
        Directory.CreateDirectory((downloadPath + results[_1dOffset]));
    }
    buttonDown = 15;
    missionCount = -1;
    dirCount = 0;
    missionWaiting = 0;
    StoreOK();
    downloadPanel.transform.position = new Vector3 (47, ((UnityEngine.Component) downloadPanel).transform.position.y, ((UnityEngine.Component) downloadPanel).transform.position.z);
    downloadCampaigns();
}

public virtual void MainMenuButton() {
    deleteAllSquads();
    gamePanel.transform.position = new Vector3 (-140, gamePanel.transform.position.y, gamePanel.transform.position.z);
    buttonDown = 7;
    missionUnlock = 0;
    titlePanel.transform.position = new Vector3 (titlePanel.transform.position.x, titlePanel.transform.position.y, titlePanelZ);
    centerPanel.transform.position = new Vector3 (centerPanel.transform.position.x, centerPanel.transform.position.y, -19.06545f);
    bottomPanel.transform.position = new Vector3 (bottomPanel.transform.position.x, bottomPanel.transform.position.y, -16.14154f);
    // One chained assignment sets both cameras' orthographic size and zoomStart to the size for
    // the current aspect.
    zoomStart = (camera.orthographicSize = uiCamera.orthographicSize = aspectSize[gameAspect]);
    transform.position = new Vector3 (aspectX[gameAspect], transform.position.y, transform.position.z);
    transform.position = new Vector3 (transform.position.x, transform.position.y, aspectZ[gameAspect]);
}

}
