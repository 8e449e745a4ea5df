/*
 * Builds one round of a picture puzzle under UIRoot and runs its animations. RandomPuzzle lays out
 * a grid of textured pieces in a fresh container and picks one piece as the answer. It covers that
 * piece with a black copy and a question sprite whose colour pulses, adds the whole image, and
 * hands the answer and a decoy piece to ResultControl. When ResultControl invokes the callback,
 * the question and answer rotate and handleChooseAnswer follows. goContainer, answerGO, qGO and
 * blackGO carry one round's objects; CreateBlackFilter and CreateQuestGameObject read answerGO, so
 * it must be set before they run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.briribex;

public class PuzzleControlGUI : MonoBehaviour
{
	public GameObject UIRoot;
    protected ResultControl resultControl;
		
	protected GameObject goContainer;
	private GameObject qGO;
	protected GameObject answerGO;
	
	protected GameObject blackGO;
	
	// The shader used for rendering the pieces.
	private string shaderName = "Unlit/Transparent Colored";
	
	private void Awake(){
		// A scene object named ResultControl with that component must exist, or later calls on
		// resultControl fail.
		resultControl = GameObject.Find("ResultControl").GetComponent<ResultControl>();
	}	

	public void RandomPuzzle( int imageIndex, int width, int height,int level = 0 )
	{
		// lstPuzzle is indexed first by image, then by level.
		Puzzle puz = PuzzleGUI.instance.lstPuzzle[imageIndex][level];
		
		// Clears the previous round before building a new one.
		DestroyGUI();
		
		goContainer = new GameObject();
		goContainer.transform.parent = UIRoot.transform;
		goContainer.transform.localPosition = new Vector3(0,150,0);
		goContainer.transform.localScale = Vector3.one;
		
		List<GameObject> lstPi = new List<GameObject>();
		
		// create messpic
		CreateMessPieImage(imageIndex, width, height, puz, lstPi);	
		
		// Needs width*height of at least 2, because otherPos is redrawn until it differs from
		// hidePos.
		int hidePos = UnityEngine.Random.Range( 0, width * height);
		int otherPos = UnityEngine.Random.Range( 0, width * height);
		while(otherPos == hidePos){
			otherPos = UnityEngine.Random.Range( 0, width*height);
		}
		
		// lstPi is filled row by row, so index hidePos is cell (hidePos % width, hidePos / width),
		// matching lstMesh order.
		answerGO = lstPi[hidePos];
				
		CreateBlackFilter(puz, hidePos);
		
		CreateQuestGameObject();
			
		// create pic	
		
		CreateFullMessImage(imageIndex, puz);

		GameObject gobjResult = answerGO;
		
		GameObject gobjOtherresult = lstPi[otherPos];
		
		// The answer is rotated only after ResultControl has received it; the callback later turns
		// it back.
		creatAnswer(gobjResult, gobjOtherresult, level);
		
		// A 90-degree turn about Y leaves the flat piece edge-on to the viewer.
		answerGO.transform.Rotate(new Vector3(0,90,0));
		
		
		
	}
		
	void CreateMessPieImage(int imageIndex, int width, int height, Puzzle puz, List<GameObject> lstPi){
		int x = 0;
		int y = 0;
		
		for(y = 0; y < height; y++)
		{
			for(x = 0; x < width; x++)
			{
				GameObject pieceGO = (GameObject) Instantiate(PuzzleGUI.instance.gPiece);
				
				pieceGO.transform.parent = goContainer.transform;
				pieceGO.transform.localScale = new Vector3(1000, 1000, 1);
			
				pieceGO.name = "Piece_" + x + "x" + y;
			
				// Centres the grid on the container, e.g. width 4 and PieceWidth 0.25 give x=0 at
				// -375 and x=3 at 375.
				int posx = (int) ((x - (width - 1) / 2.0f) * (1000*puz.PieceWidth) );
				int posy = (int) ((y - (height - 1) / 2.0f) * (1000*puz.PieceHeight) );
			
				pieceGO.transform.localPosition = new Vector3( posx, posy, 0);
			
				Mesh subMeshPic = new Mesh();
				subMeshPic.hideFlags = HideFlags.DontSave;
				
				MeshFilter meshFilter = pieceGO.GetComponent<MeshFilter>();
				if (meshFilter == null) {
					meshFilter = pieceGO.gameObject.AddComponent<MeshFilter>();
				}
				
				// Each piece gets its own material, and all of them share the same image texture.
				Material material = new Material(Shader.Find(shaderName));
				material.hideFlags = HideFlags.DontSave;
				
				MeshRenderer renderer = pieceGO.GetComponent<MeshRenderer>();
				if (renderer == null) {
					renderer = pieceGO.gameObject.AddComponent<MeshRenderer>();
				}
				renderer.castShadows = false;
				renderer.receiveShadows = false;
				renderer.material = material;	
				
				material.mainTexture = PuzzleGUI.instance.lstImage[imageIndex];				
				
				meshFilter.hideFlags = HideFlags.None;
				renderer.hideFlags = HideFlags.None;
				
				// The mesh created above is destroyed; the shared puzzle mesh is used so all
				// pieces draw from one set of meshes.
				Destroy(subMeshPic);
				// lstMesh must hold at least width*height meshes in row-major order; the meshes
				// are shared, not copied per piece.
				subMeshPic = puz.lstMesh[y*width + x];
				meshFilter.sharedMesh = subMeshPic;
				
				lstPi.Add(pieceGO);

			}
			
		}
	}
	
	void CreateBlackFilter(Puzzle puz, int hidePos){
		// The clone starts with answerGO's transform and components, then gets a material showing
		// the black texture.
		blackGO = (GameObject) Instantiate(answerGO);
		
		blackGO.transform.parent = goContainer.transform;
		
		blackGO.transform.localScale = answerGO.transform.localScale;
		
		blackGO.transform.localPosition = answerGO.transform.localPosition;
		
		Material material = new Material(Shader.Find(shaderName));
		material.hideFlags = HideFlags.DontSave;
		
		MeshRenderer renderer = blackGO.GetComponent<MeshRenderer>();
		if (renderer == null) {
			renderer = blackGO.gameObject.AddComponent<MeshRenderer>();
		}
		
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		renderer.material = material;	
		
		material.mainTexture = PuzzleGUI.instance.gBlack;
		
		renderer.hideFlags = HideFlags.None;
		
		MeshFilter filter = blackGO.GetComponent<MeshFilter>();
		// Uses the same cell mesh as the hidden piece so the black copy covers exactly that shape.
		filter.mesh = puz.lstMesh[hidePos];		
	}
	
	void CreateQuestGameObject(){
		// The question marker sits at the hidden piece's position, on top of the black copy.
		qGO = (GameObject) Instantiate(MathGUI.instance.prefabQuest, Vector3.zero, transform.rotation);
		qGO.transform.parent = goContainer.transform;
		qGO.transform.localPosition = answerGO.transform.localPosition;
		qGO.transform.localScale = Vector3.one;
		

		StartEffectQuestion(qGO);
	}
	
	void CreateFullMessImage(int imageIndex, Puzzle puz){
		GameObject pieceGO = (GameObject) Instantiate(PuzzleGUI.instance.gPiece);
		
		pieceGO.transform.parent = goContainer.transform;
		pieceGO.transform.localScale = new Vector3(1000, 1000, 1);
		// The whole image is placed at a fixed offset from the container centre.
		pieceGO.transform.localPosition = new Vector3( -500, 500, 0);
		
		pieceGO.name = "Piece__";
		
		Mesh subMeshPic = new Mesh();
		subMeshPic.hideFlags = HideFlags.DontSave;
		
		MeshFilter meshFilter = pieceGO.GetComponent<MeshFilter>();
		if (meshFilter == null) {
			meshFilter = pieceGO.gameObject.AddComponent<MeshFilter>();
		}
		
		Material material = new Material(Shader.Find(shaderName));
		material.hideFlags = HideFlags.DontSave;
		
		MeshRenderer renderer = pieceGO.GetComponent<MeshRenderer>();
		if (renderer == null) {
			renderer = pieceGO.gameObject.AddComponent<MeshRenderer>();
		}
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		renderer.material = material;	
		
		material.mainTexture = PuzzleGUI.instance.lstImage[imageIndex];				
		
		meshFilter.hideFlags = HideFlags.None;
		renderer.hideFlags = HideFlags.None;
		
		Destroy(subMeshPic);
		subMeshPic = puz.Full;
		meshFilter.sharedMesh = subMeshPic;
	}
	
	/// <summary>
	/// qGO, answerGO and blackGO are children of goContainer, so destroying the container also
	/// removes them.
	/// </summary>
	public void DestroyGUI(){
		Destroy(qGO);
		Destroy(answerGO);
		Destroy(blackGO);
		Destroy(goContainer);
	}
	
	void creatAnswer(GameObject gobjResult, GameObject gobjOtherresult, int level = 0)
	{
		// Any level outside the four cases keeps this 350 scale; Easy and Medium both use 550.
		Vector3 vec3Scale = new Vector3(350, 350, 1);
		
		switch(level){
		case (int) DifficultLevel.Beginer:
			vec3Scale = new Vector3(350, 350, 1);
			break;
		case (int) DifficultLevel.Easy:
			vec3Scale = new Vector3(550, 550, 1);
			break;
		case (int) DifficultLevel.Medium:
			vec3Scale = new Vector3(550, 550, 1);
			break;
		case (int) DifficultLevel.Hard:
			vec3Scale = new Vector3(700, 700, 1);
			break;
		}
			
		// callbakcFunction is passed on so ResultControl can start the post-selection animation.
		resultControl.handleCreateResult(gobjResult,gobjOtherresult, vec3Scale, callbakcFunction);

	}
	public void callbakcFunction(){
		StartEffectAfterSelectQuestion();
	}
	/// <summary>
	/// Schedules three steps: the question rotates at once, the answer at timeRotate, and
	/// handleChooseAnswer at 2*timeRotate + TimeAnswerEffect. For example, 0.5 and 1 give 0.5 and
	/// 2.0 seconds.
	/// </summary>
	private void StartEffectAfterSelectQuestion(){
		
		float timeRotate = AnimationConfig.instance.TimeRotateAnswer;
		
		Quaternion quatQuest = qGO.transform.rotation;
		// Sets the quaternion's y component directly as the tween target.
		quatQuest.y = 1;
		TweenRotation.Begin(qGO,timeRotate,quatQuest);
		
		float delayToNextAct = timeRotate;
		com.briribex.Async.Call(() => EffectAfterSelectQuestionRoateAnswerGO(timeRotate),timeRotate);
		
		delayToNextAct += timeRotate + AnimationConfig.instance.TimeAnswerEffect;
		com.briribex.Async.Call(() => resultControl.handleChooseAnswer(),delayToNextAct);
	}
	private void EffectAfterSelectQuestionRoateAnswerGO(float timeRotate){
		// Tweens answerGO from the 90-degree turn given in RandomPuzzle to the rotation built from
		// a zero look vector.
		Quaternion quatAnswer = Quaternion.LookRotation(new Vector3(0,0,0));
		TweenRotation.Begin(answerGO,timeRotate,quatAnswer);
	}
	
	private void StartEffectQuestion(GameObject goQuest){
		float fadeOutTime = AnimationConfig.instance.TimeQuestFadeOut;
		float fadeInTime = AnimationConfig.instance.TimeQuestFadeIn;
		Color color = goQuest.GetComponent<UISprite>().color;
		Color colorOut = AnimationConfig.instance.ColorQuestFadeOut;
		
		EffectQuestionFafeOut(goQuest, fadeOutTime, fadeInTime, color, colorOut);
		
	}
	/// <summary>
	/// Fade out and fade in schedule each other after their own durations, so the pulse loops. It
	/// stops once goQuest is destroyed, because Unity's null check is true for destroyed objects.
	/// </summary>
	private void EffectQuestionFafeOut(GameObject goQuest, float timeFadeOut, float timeFadeIn, Color ColorIn, Color colorOut){
		if(goQuest == null){
			return;
		}
		TweenColor.Begin(goQuest,timeFadeOut,colorOut);
		
		com.briribex.Async.Call(() => EffectQuestionFafeIn(goQuest, timeFadeOut, timeFadeIn, ColorIn, colorOut),timeFadeOut);
	}
	private void EffectQuestionFafeIn(GameObject goQuest, float timeFadeOut, float timeFadeIn, Color ColorIn, Color colorOut){
		if(goQuest == null){
			return;
		}
		TweenColor.Begin(goQuest,timeFadeIn,ColorIn);
		
		com.briribex.Async.Call(() => EffectQuestionFafeOut(goQuest, timeFadeOut, timeFadeIn, ColorIn, colorOut),timeFadeIn);
	}
	
	
}
