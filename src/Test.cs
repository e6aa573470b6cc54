/*
 * Prints test output from Start: the binary digits of 99 and the grid coordinates of a position
 * numbered in square rings around the origin.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		desarrollo();
		Coordinates();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Builds the binary string by prepending n % 2 while halving n, so 99 prints 1100011.
	/// </summary>
	public void desarrollo(){
		string aux = string.Empty;
		int n=99;
		while(n>0){
			int num = n%2;
			n/=2;
			aux = num.ToString() + aux;
		}

		print(aux);
	}

	/// <summary>
	/// Ring up holds 8*up numbers, and j grows by up on each step, so the loop stops at the first
	/// ring whose last number, 8*j, reaches pos. The four loops then walk that ring's edges from
	/// its first number. Example: pos 12 gives ring 2, whose first number 9 sits at x -1, y 2; the
	/// first edge reaches 12 at x 2, so it prints x2y2.
	/// </summary>
	public static void Coordinates(){
		print("Determinar coordenadas de un punto");
		int pos=12;
		int j= 0;
		int up=0;
		bool exito = false;
		int enc; 
		int encY;
		int encNegX;

		if(pos==0){
			print("{0,0}");
		}else{
			while(pos>(j*8)){
				up+=1;
				j+=up;
			}
		}

		enc = up;
		j-=up;

		int num1 = ((j*8) + 1);
		encY = up;
		encNegX = ((up * -1) + 1);



		for(; encNegX<=enc; encNegX++){
			if(num1==pos){
				exito= true;
				break;
			}

			num1++;
		}


		if(!exito){
			num1-=1;
			encNegX-=1;

			for(;encY>=(enc * -1); encY--){
				if(num1==pos){
					exito= true;
					break;
				}
				num1++;
			}
		}


		if(!exito){
			num1-=1;
			encY+=1;
			for(; encNegX>=(enc * -1); encNegX--){
				if(num1==pos){
					exito=true;
					break;
				}
				num1++;
			}
		}

		if(!exito){
			num1-=1;
			encNegX+=1;
			for(; encY<=enc; encY++){
				if(num1==pos){
					exito= true;
					break;
				}
				num1++;
			}
		}

		print("x" + encNegX.ToString() + "y" + encY.ToString());	
		
		print("Presionar cualquier tecla vovler al menu");
		print(string.Empty);
	}
}
