(import "com.lorrorel.lang.dormelor.Primitive")
(import "com.lorrorel.lang.dormelor.Callnative")
