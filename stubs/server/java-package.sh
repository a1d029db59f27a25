#!/bin/sh
# Stand-in for the Java packages Java64.exe and Java32.exe, which layout.sh lays out under those
# names: unpacks into the working directory the runtime folders of the package that it is run as,
# named as the form reads them, each holding a subfolder and a file.
case "$0" in
    *64*) set -- jre7 jdk1.7.0_17 ;;
    *) set -- jre6 jdk1_6_0_31 ;;
esac
for folder in "$@"
do
    mkdir -p "java\\$folder/bin"
    echo "$folder" > "java\\$folder/release"
done
