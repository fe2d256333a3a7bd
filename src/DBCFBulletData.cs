/*
 * Builds the table of bullet definitions once, on the first call to init, from hard-coded entries
 * kept in a static list. DBCFBullet.getbyID calls init before scanning the list. The isInited flag
 * is set only after every entry is added, so each later call returns at once and adds no
 * duplicates.
 */
using System.Collections;

public class DBCFBulletData
{
	public DBCFBulletData(){}
	/// <summary>
	/// Entries are stored as object, and readers cast each one back to DBBullet, so adding anything
	/// of another type here would make those casts throw.
	/// </summary>
	public static ArrayList datas=new ArrayList();
	public static bool isInited=false;
	public static void init(){
		// This guard makes repeated calls harmless; without it, each call would append another
		// full copy of every entry.
		if(isInited){
			return;
		}
		// One variable is reused, but each block allocates a new DBBullet before setting its
		// fields, so entries already in the list are not changed.
		DBBullet dB=null;

		
	dB=new DBBullet();
	dB.Name="普通炮弹";
	dB.Describe="普通的加农炮弹";
	// IDs run 1 to 11 in list order, and getbyID returns the first entry with a matching ID, so
	// any later entry with a duplicate ID could never be found.
	dB.ID=1;
	dB.Resouce="Cannonball2";
	dB.Speed=60;
	dB.Height=1;
	dB.OnHitRes="OnHitCannonball";
	dB.Rotate=false;
	dB.LockTarget=true;
	dB.SoundEff="aif/bullet_normal";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="带火的炮弹";
	dB.Describe="这种炮弹附带有火焰燃烧效果，地面带有燃烧效果";
	dB.ID=2;
	dB.Resouce="CannonballFire";
	dB.Speed=60;
	dB.Height=5;
	dB.OnHitRes="FireRange";
	dB.Rotate=false;
	dB.LockTarget=false;
	dB.SoundEff="aif/bullet_fireball";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="炸弹";
	dB.Describe="飞艇空投的炸弹，剧烈的爆炸效果";
	dB.ID=3;
	dB.Resouce="AirBomb";
	dB.Speed=40;
	dB.Height=1;
	dB.OnHitRes="FireRange";
	dB.Rotate=true;
	dB.LockTarget=true;
	dB.SoundEff="aif/bullet_airbomb";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="导弹";
	dB.Describe="导弹轨迹,带有尾迹的飞行弹道，对空";
	dB.ID=4;
	dB.Resouce="Missile";
	dB.Speed=50;
	dB.Height=4;
	dB.OnHitRes="BombMissile";
	dB.Rotate=true;
	dB.LockTarget=true;
	dB.SoundEff="aif/bullet_missile";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="带火的导弹";
	dB.Describe="带有燃烧效果的导弹，攻击后地面带有燃烧效果";
	dB.ID=5;
	dB.Resouce="Missile";
	dB.Speed=50;
	dB.Height=4;
	dB.OnHitRes="BombMissile";
	dB.Rotate=true;
	dB.LockTarget=false;
	dB.SoundEff="aif/bullet_missile";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="电弧";
	dB.Describe="叉状闪电效果";
	dB.ID=6;
	dB.Resouce="";
	dB.Speed=0;
	dB.Height=0;
	dB.OnHitRes="";
	dB.Rotate=false;
	dB.LockTarget=true;
	dB.SoundEff="aif/bullet_electric";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="死光";
	dB.Describe="直线攻击，激光效果，攻击后，地面带有烧焦效果，水面带有蒸发效果";
	dB.ID=7;
	dB.Resouce="Laser";
	dB.Speed=60;
	dB.Height=1;
	dB.OnHitRes="OnHitCannonball";
	dB.Rotate=true;
	dB.LockTarget=true;
	dB.SoundEff="";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="飞弹";
	dB.Describe="直线攻击的导弹效果";
	dB.ID=8;
	dB.Resouce="Missile";
	dB.Speed=70;
	dB.Height=1;
	dB.OnHitRes="BombMissile";
	dB.Rotate=true;
	dB.LockTarget=true;
	dB.SoundEff="aif/bullet_missile";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="激光";
	dB.Describe="";
	dB.ID=9;
	dB.Resouce="Laster2";
	dB.Speed=0;
	dB.Height=0;
	dB.OnHitRes="";
	dB.Rotate=false;
	dB.LockTarget=false;
	dB.SoundEff="";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="治疗";
	dB.Describe="";
	dB.ID=10;
	dB.Resouce="Repair";
	dB.Speed=60;
	dB.Height=1;
	dB.OnHitRes="";
	dB.Rotate=false;
	dB.LockTarget=false;
	dB.SoundEff="";
		datas.Add(dB);
		
	dB=new DBBullet();
	dB.Name="群伤爆炸";
	dB.Describe="";
	dB.ID=11;
	dB.Resouce="CannonballFire";
	dB.Speed=120;
	dB.Height=0;
	dB.OnHitRes="FireRange2";
	dB.Rotate=false;
	dB.LockTarget=false;
	dB.SoundEff="aif/bullet_fireball";
		datas.Add(dB);
		
		// This flag is set only at the end, after all eleven entries are in the list.
		isInited=true;
	}
}
