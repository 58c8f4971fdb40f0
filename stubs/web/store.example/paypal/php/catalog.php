1,Tidal Arch,Seascape,4096x2048,tidal.png,tidal_arch.mp4,2016
2,Lantern Canyon,Desert,4096x2048,lantern.png,lantern_canyon.mp4,2018
3,Glass Aurora,Polar,4096x4096,aurora.png,glass_aurora.mp4,2020