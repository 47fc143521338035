/*
 * Assembles the object visually from small pieces. Awake divides its scale into a grid of piece
 * centres, and Main creates an empty parent and hides the real renderer. Once shouldBuild is set,
 * FixedUpdate spawns one animated piece per interval under that parent, then destroys it and shows
 * the renderer again. Main must run before building, since pieces are parented to its object.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class selfBuildWall : MonoBehaviour {

	public float pieceWidth =.1f;
	public float pieceHeight =.1f;
	public float pieceBuildTime =.5f;
	public float pieceBuildInterval =.2f;
	public int pieceSlideInScale = 2;
	public string growDirection ="vertical";
	public int xDirection =1;
	public int yDirection =1;
	public float buildDelay;
	public bool shouldBuild =false;

	public GameObject pieceObject;

	private float timePlace;
	private int nextPiece=0;
	private int xPieceNo;
	private int yPieceNo;
	private Array pieceX=new Array();
	private Array pieceY=new Array();
	private GameObject pieceCloud;
public virtual void Awake () {
	// Counts truncate: a width of 1.05 with 0.1 pieces gives 10 columns.
	xPieceNo = (int)(transform.localScale.x/pieceWidth);
	yPieceNo = (int)(transform.localScale.y/pieceHeight);
	pieceX.length = xPieceNo*yPieceNo;
	pieceY.length = xPieceNo*yPieceNo;
	for(var i = 0; i < xPieceNo; i++){
		for(var o = 0; o < yPieceNo; o++){
			// Vertical growth stores pieces row by row (index o*xPieceNo+i), so a row fills before
			// the next; otherwise column by column. With x 0, width 1 and piece 0.1, xDirection 1
			// puts the first centre at -0.45, and -1 at 0.45.
			if(growDirection =="vertical"){
				pieceX[o*xPieceNo+ i] =transform.position.x-xDirection*(transform.localScale.x/2) +xDirection*(pieceWidth/2+i*pieceWidth);
				pieceY[o*xPieceNo+ i] =transform.position.y-yDirection*(transform.localScale.y/2) +yDirection*(pieceHeight/2+o*pieceHeight);
			}
			else {
				pieceY[i*yPieceNo+ o] =transform.position.y-yDirection*(transform.localScale.y/2) +yDirection*(pieceHeight/2+o*pieceHeight);
				pieceX[i*yPieceNo+ o] =transform.position.x-xDirection*(transform.localScale.x/2) +xDirection*(pieceWidth/2+i*pieceWidth);
			}
		}
	}

}

public virtual void FixedUpdate () {
	if(shouldBuild){
		
		timePlace = timePlace + Time.deltaTime;
		if(timePlace > buildDelay+nextPiece*pieceBuildInterval && nextPiece <pieceX.length){
			// Picks one of four sides: 0 and 1 slide in along x and spin +180 degrees, 2 and 3
			// along y and spin -180.
			var randValue = Random.value*4;
			randValue = Mathf.Floor(randValue);
			var slideInX = 0;
			var slideInY = 0;
			var rotateAngle=0;
			if(randValue ==0){
				slideInX=1;
				slideInY=0;
				rotateAngle=1;
			}
			else if(randValue == 1)
			{
				slideInX=-1;
				slideInY=0;
				rotateAngle=1;
			}
			else if(randValue ==2){
				slideInX=0;
				slideInY=1;
				rotateAngle=-1;
			}
			else if(randValue ==3 ){
				slideInX=0;
				slideInY=-1;
				rotateAngle=-1;
			}
			var tmpCube = (GameObject)Instantiate(pieceObject, new Vector3((float)pieceX[nextPiece],(float)pieceY[nextPiece],transform.position.z-transform.localScale.z/2), Quaternion.identity);
			tmpCube.transform.localScale=new Vector3(pieceWidth,pieceHeight, tmpCube.transform.localScale[2]);
			// The From tweens start the piece at zero size, offset by pieceSlideInScale and
			// rotated, then animate it to its placed state.
			iTween.ScaleFrom(tmpCube, new Vector3(0,0,0), pieceBuildTime/2);
			iTween.MoveFrom(tmpCube, new Vector3(tmpCube.transform.position[0]+slideInX*pieceSlideInScale, tmpCube.transform.position[1]+slideInY*pieceSlideInScale, tmpCube.transform.position[2]), pieceBuildTime);
			iTween.RotateFrom(tmpCube, new Vector3(0,0,180*rotateAngle), pieceBuildTime);
			tmpCube.transform.parent = pieceCloud.transform;
			nextPiece=nextPiece+1;
		}
		// Ends after the last piece's full build time; 100 pieces at 0.2 s with 0.5 s builds
		// finish 20.5 s after buildDelay.
		if(timePlace >buildDelay+ pieceX.length*pieceBuildInterval+pieceBuildTime){
			Destroy(pieceCloud);
			shouldBuild=false;
			renderer.enabled=true;
		}
	}
}
public virtual void Main () {
		pieceCloud = new GameObject();
		renderer.enabled=false;
	}
}
